/*
 * Keeps a folder-view PIDL between runs by binary-serializing it to a fixed file under the user's
 * roaming application-data folder and reading it back. SavePIDL creates the folder if needed and
 * overwrites the file, and ReadPIDL deserializes that same file. Both methods log failures through
 * the class logger instead of throwing, so callers never see an exception from them.
 */
using System;
 using System.IO;
 using System.Reflection;
 using System.Runtime.Serialization.Formatters.Binary;
 using System.Xml.Serialization;
 using LogicNP.FolderViewControl;
 using log4net;
 
 namespace FreePanoramaTool.GUI.Objects
 {
     class Pidl
     {
         private static readonly ILog _log = log4net.LogManager.GetLogger((MethodBase.GetCurrentMethod().DeclaringType));
 
         public static void SavePIDL(PIDL pidl)
         {
 #pragma warning disable CC0022
             string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
 #pragma warning restore CC0022
             appData += @"\VALVOBEX Systems\BSW";
 
             // If creating the folder fails, the error is only logged and the method carries on;
             // the file write below then fails and is logged as well.
             if (!Directory.Exists(appData))
             {
                 try
                 {
                     Directory.CreateDirectory(appData);
                 }
                 catch (Exception e)
                 {
                     _log.Error("Create dir " + appData, e);
                 }
             }
 
             String file = appData + @"\lastfolder.dat";
 
             try
             {
                 BinaryFormatter binformat = new BinaryFormatter();
                 // FileMode.Create truncates any earlier file, so only the most recently saved
                 // folder is kept.
                 Stream fstream = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None);
                 binformat.Serialize(fstream, pidl);
                 fstream.Close();
             }
             catch (Exception e)
             {
                 _log.Error("Serialize PIDL", e);
             }
         }
 
         public static PIDL ReadPIDL()
         {
 #pragma warning disable CC0022
             string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
 #pragma warning restore CC0022
             // Must match the folder and file name that SavePIDL writes to.
             String file = appData + @"\VALVOBEX Systems\BSW\lastfolder.dat";
 
             // Stays null when the file is missing or cannot be deserialized, so callers must
             // handle a null result.
             PIDL pidl = null;
 
             try
             {
                 BinaryFormatter binformat = new BinaryFormatter();
                 Stream openfile = File.OpenRead(file);
                 pidl = (PIDL)binformat.Deserialize(openfile);
                 openfile.Close();
             }
             catch (Exception e)
             {
                 _log.Error("Deserialize PIDL", e);
             }
             return pidl;
         }
     }
 }
