/*
 * Provides an Init entry point that calls InitLanguageResources, whose body contains no
 * statements.
 */
using System.Windows;
using System.Drawing.Imaging;
using System.Windows.Threading;
using System.Drawing.Imaging;

namespace ProWizard.Objects
{
   public class Configurator
   {
      public void Init()
      {
         InitLanguageResources();
      }

      private static void InitLanguageResources()
      {
      }

   }
}
