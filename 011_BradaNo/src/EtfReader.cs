/*
 * Builds a DotNetBar menu of materials and their emissivity values from an emissivity table file
 * with the .etf extension. OpenEmissivityFile checks that the file exists and, for .etf files, has
 * ReadEtfFile rebuild the one static menu object that every call returns. ReadEtfFile reads line
 * by line: "<name>" lines start a group, "name=value" lines add an item under the current group,
 * and "<>" returns to the top level. GetMaterialGroup and GetMaterial parse these lines, and the
 * AddNewMaterial and AddNewMaterialGroup overloads attach the resulting ButtonItems.
 */
using System;
using System.IO;
using DevComponents.DotNetBar;

namespace BradaNo
{
  internal class EtfReader
  {
    /// <summary>
    /// The one menu root shared by all calls; each read of an .etf file rebuilds it in place, so
    /// callers keep receiving the same instance.
    /// </summary>
    private static ButtonItem _emisMenuStrip = new DevComponents.DotNetBar.ButtonItem();

    /// <summary>
    /// Throws FileNotFoundException when the file is missing. For an existing file with another
    /// extension, the menu comes back exactly as the last .etf read left it, or empty if none has
    /// been read.
    /// </summary>
    public static ButtonItem OpenEmissivityFile(string fileName)
    {
      if (!System.IO.File.Exists(fileName))
      {
        throw new FileNotFoundException();
      }

      // The extension is lowercased so ".ETF" matches as well.
      string ext = Path.GetExtension(fileName).ToLower();
      if (ext == ".etf")
      {
        ReadEtfFile(fileName);
      }

      return _emisMenuStrip;
    }

    private static void ReadEtfFile(string fileName)
    {
      // Clearing first makes each read replace the previous table instead of adding to it.
      _emisMenuStrip.SubItems.Clear();

      using (StreamReader sr = new StreamReader(fileName))
      {
        bool errorLogFound = false;
        ButtonItem parentNode = null;

        // Read the emissivity table 
        string line;
        while ((line = sr.ReadLine()) != null)
        {
          line = line.Trim();
          if (line.Length == 0)
          {
            continue;
          }

          int i;

          // Search for separator # between emissivity file header and error log file header 
          if (!errorLogFound)
          {
            i = line.IndexOf("#");
            // The first line that starts with '#' and has more text after it is taken as the
            // separator and skipped.
            if (i == 0 && line.Length > 1)
            {
              errorLogFound = true;
              continue;
            }
          }

          // Ignore lines starting with '#' 
          if (line.Length >= 1)
          {
            // After that, every line starting with '#' is skipped, including a lone "#".
            i = line.IndexOf("#");
            if (i == 0)
            {
              continue;
            }
          }

          // Set menu to top level if next tag is '<>' 
          if (line.Length >= 2)
          {
            // "<>" closes the current group, so the items that follow go directly under the menu
            // root.
            string chk = line.Substring(0, 2);
            if (chk.Equals("<>"))
            {
              parentNode = null;
              continue;
            }
          }


          // Check if line contains menu group 
          i = line.IndexOf("<");

          // A line starting with '<' becomes a new top-level group and the parent for the items
          // that follow; groups are never nested, because null is passed as their parent.
          if (i == 0)
          {
            // Find the menu group id and name 
            string materialGroupName = GetMaterialGroup(line);

            // Add to menu 
            parentNode = AddNewMaterialGroup(materialGroupName, null);
          }
          else
          {
            // Check if line contains a menu item 
            i = line.IndexOf("=");

            // The '=' must come after at least one character, so a line such as "=0.5" is ignored;
            // items read before any group go under the root.
            if (i > 0)
            {
              double emissivity;
              // Find the emissivity menu item name and value 
              string materialName = GetMaterial(line, out emissivity);

              // Add to menu 
              AddNewMaterial(materialName, emissivity, parentNode);
            }
          }
        }
      }
    }


    private static string GetMaterial(string line, out double emissivity)
    {
      string nds = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
      int is1 = line.IndexOf("=");
      // The name is the text before '=', trimmed. For "Steel =0.80" the name is "Steel".
      string s1 = line.Substring(0, is1).Trim();
      string s2 = line.Substring(is1 + 1, line.Length - is1 - 1).Trim();
      
      // The value is parsed with the current culture, so the file's '.' is swapped for that
      // culture's decimal separator: in a comma culture "0.80" becomes "0,80". A value that cannot
      // be parsed throws from Double.Parse.
      s2 = s2.Replace(".", nds);
      emissivity = Double.Parse(s2);
      return s1;
    }

    private static string GetMaterialGroup(string line)
    {
      int ie = line.IndexOf(">");
      // Takes the text between the leading '<' and the first '>', so "<Metals>" gives "Metals". If
      // there is no '>', ie is -1 and Substring throws.
      string materialGroupName = line.Substring(1, ie - 1);
      return materialGroupName;
    }

    public static ButtonItem AddNewMaterial(string material, double emissivity)
    {
      ButtonItem mnuItem;
      mnuItem = new ButtonItem();
      // The label shows the value to two decimals, e.g. "Steel 0.80", while Tag keeps the double
      // for whoever handles the click.
      mnuItem.Text = material + " " + emissivity.ToString("0.00");
      mnuItem.Tag = emissivity;
      _emisMenuStrip.SubItems.Add(mnuItem);
      return mnuItem;
    }

    private static ButtonItem AddNewMaterial(string material, double emissivity, ButtonItem parentNode)
    {
      ButtonItem mnuItem;
      mnuItem = new ButtonItem();
      mnuItem.Text = material + " " + emissivity.ToString("0.00");
      mnuItem.Tag = emissivity;
      // A null parent means the item is attached directly to the menu root.
      if (parentNode != null)
      {
        parentNode.SubItems.Add(mnuItem);
      }
      else
      {
        _emisMenuStrip.SubItems.Add(mnuItem);
      }
      return mnuItem;
    }

    private static ButtonItem AddNewMaterialGroup(string materialGroup)
    {
      ButtonItem mnuItem;
      mnuItem = new ButtonItem();
      mnuItem.Text = materialGroup;
      _emisMenuStrip.SubItems.Add(mnuItem);
      return mnuItem;
    }

    private static ButtonItem AddNewMaterialGroup(string materialGroup, ButtonItem parentNode)
    {
      ButtonItem mnuItem;
      mnuItem = new ButtonItem();
      mnuItem.Text = materialGroup;
      if (parentNode != null)
      {
        parentNode.SubItems.Add(mnuItem);
      }
      else
      {
        _emisMenuStrip.SubItems.Add(mnuItem);
      }
      return mnuItem;
    }
  }
}
