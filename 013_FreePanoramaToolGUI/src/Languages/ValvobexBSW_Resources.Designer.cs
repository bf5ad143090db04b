namespace FreePanoramaTool.GUI.Languages {
    using System;
    
    
    /// <summary>
    ///   En klass med strikt typning för sökning i lokaliserade strängar, med mera.
    /// </summary>
    // Den här klassen har genererats automatiskt av klassen StronglyTypedResourceBuilder
    // -klassen via ett verktyg som t.ex. ResGen eller Visual Studio.
    // För att lägg till eller ta bort ett medlemsnamn, redigera .ResX-filen och kör sedan ResGen
    // igen med /str-alternativet, eller skapa ett VS-projekt på nytt.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ValvobexBSW_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ValvobexBSW_Resources() {
        }
        
        /// <summary>
        ///   Returnerar den cachade ResourceManager-instans som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FreePanoramaTool.GUI.Languages.ValvobexBSW.Resources", typeof(ValvobexBSW_Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätter den aktuella trådens CurrentUICulture-egenskap för alla
        ///   resurssökningar med hjälp av den här strikt typade resursklassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar does not exist.
        /// </summary>
        internal static string _DOES_NOT_EXIST {
            get {
                return ResourceManager.GetString("_DOES_NOT_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Radiometric files ^RadiometricJpeg*.jpg .
        /// </summary>
        internal static string BSW_FILE_FILTER {
            get {
                return ResourceManager.GetString("BSW_FILE_FILTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Avbryt.
        /// </summary>
        internal static string BUTTON_ABORT {
            get {
                return ResourceManager.GetString("BUTTON_ABORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Om.
        /// </summary>
        internal static string BUTTON_ABOUT {
            get {
                return ResourceManager.GetString("BUTTON_ABOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Lägg till i QC.
        /// </summary>
        internal static string BUTTON_ADD_TO_QC {
            get {
                return ResourceManager.GetString("BUTTON_ADD_TO_QC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Bläddra.
        /// </summary>
        internal static string BUTTON_BROWSE {
            get {
                return ResourceManager.GetString("BUTTON_BROWSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Avbryt.
        /// </summary>
        internal static string BUTTON_CANCEL {
            get {
                return ResourceManager.GetString("BUTTON_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Avslutas.
        /// </summary>
        internal static string BUTTON_CLOSE {
            get {
                return ResourceManager.GetString("BUTTON_CLOSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Spara ej!.
        /// </summary>
        internal static string BUTTON_DONT_SAVE {
            get {
                return ResourceManager.GetString("BUTTON_DONT_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Avsluta.
        /// </summary>
        internal static string BUTTON_EXIT {
            get {
                return ResourceManager.GetString("BUTTON_EXIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Hjälp.
        /// </summary>
        internal static string BUTTON_HELP {
            get {
                return ResourceManager.GetString("BUTTON_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Ignorera.
        /// </summary>
        internal static string BUTTON_IGNORE {
            get {
                return ResourceManager.GetString("BUTTON_IGNORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Språk.
        /// </summary>
        internal static string BUTTON_LANGUAGES {
            get {
                return ResourceManager.GetString("BUTTON_LANGUAGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Länka filer.
        /// </summary>
        internal static string BUTTON_LINK_FILES {
            get {
                return ResourceManager.GetString("BUTTON_LINK_FILES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Ny.
        /// </summary>
        internal static string BUTTON_NEW {
            get {
                return ResourceManager.GetString("BUTTON_NEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Nej.
        /// </summary>
        internal static string BUTTON_NO {
            get {
                return ResourceManager.GetString("BUTTON_NO", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Okej.
        /// </summary>
        internal static string BUTTON_OK {
            get {
                return ResourceManager.GetString("BUTTON_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Öppna.
        /// </summary>
        internal static string BUTTON_OPEN {
            get {
                return ResourceManager.GetString("BUTTON_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Alternativ.
        /// </summary>
        internal static string BUTTON_OPTIONS {
            get {
                return ResourceManager.GetString("BUTTON_OPTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Insticksprogram.
        /// </summary>
        internal static string BUTTON_PLUGINS {
            get {
                return ResourceManager.GetString("BUTTON_PLUGINS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Snabbsamling.
        /// </summary>
        internal static string BUTTON_QUICK_COLLECTION {
            get {
                return ResourceManager.GetString("BUTTON_QUICK_COLLECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Ta bort från QC.
        /// </summary>
        internal static string BUTTON_REMOVE_FROM_QC {
            get {
                return ResourceManager.GetString("BUTTON_REMOVE_FROM_QC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Försök igen.
        /// </summary>
        internal static string BUTTON_RETRY {
            get {
                return ResourceManager.GetString("BUTTON_RETRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Spara.
        /// </summary>
        internal static string BUTTON_SAVE {
            get {
                return ResourceManager.GetString("BUTTON_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar &Spara som.
        /// </summary>
        internal static string BUTTON_SAVEAS {
            get {
                return ResourceManager.GetString("BUTTON_SAVEAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Enheter.
        /// </summary>
        internal static string BUTTON_UNITS {
            get {
                return ResourceManager.GetString("BUTTON_UNITS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Visa.
        /// </summary>
        internal static string BUTTON_VIEW {
            get {
                return ResourceManager.GetString("BUTTON_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Visa detaljerat.
        /// </summary>
        internal static string BUTTON_VIEW_DETAILS {
            get {
                return ResourceManager.GetString("BUTTON_VIEW_DETAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Visa filmstrip.
        /// </summary>
        internal static string BUTTON_VIEW_FILMSTRIP {
            get {
                return ResourceManager.GetString("BUTTON_VIEW_FILMSTRIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Visa miniatyrer.
        /// </summary>
        internal static string BUTTON_VIEW_THUMBNAILS {
            get {
                return ResourceManager.GetString("BUTTON_VIEW_THUMBNAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Ja.
        /// </summary>
        internal static string BUTTON_YES {
            get {
                return ResourceManager.GetString("BUTTON_YES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Alternativ.
        /// </summary>
        internal static string FORM_OPTIONS_TITLE {
            get {
                return ResourceManager.GetString("FORM_OPTIONS_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Om.
        /// </summary>
        internal static string HEADER_ABOUT {
            get {
                return ResourceManager.GetString("HEADER_ABOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Skapare:.
        /// </summary>
        internal static string HEADER_AUTHOR {
            get {
                return ResourceManager.GetString("HEADER_AUTHOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Kameraegenskaper.
        /// </summary>
        internal static string HEADER_CAMERA_PROPERTIES {
            get {
                return ResourceManager.GetString("HEADER_CAMERA_PROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Ändra språk.
        /// </summary>
        internal static string HEADER_CHANGELANGUAGE {
            get {
                return ResourceManager.GetString("HEADER_CHANGELANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Ändra enheter.
        /// </summary>
        internal static string HEADER_CHANGEUNITS {
            get {
                return ResourceManager.GetString("HEADER_CHANGEUNITS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Datum ändrad.
        /// </summary>
        internal static string HEADER_DATEMODIFIED {
            get {
                return ResourceManager.GetString("HEADER_DATEMODIFIED", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Beskrivning.
        /// </summary>
        internal static string HEADER_DESCRIPTION {
            get {
                return ResourceManager.GetString("HEADER_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Filegenskaper.
        /// </summary>
        internal static string HEADER_FILE_PROPERTIES {
            get {
                return ResourceManager.GetString("HEADER_FILE_PROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Bildbeskrivning.
        /// </summary>
        internal static string HEADER_IMAGE_DESCRIPTION {
            get {
                return ResourceManager.GetString("HEADER_IMAGE_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Länkningsproblem.
        /// </summary>
        internal static string HEADER_LINKED_IMAGES {
            get {
                return ResourceManager.GetString("HEADER_LINKED_IMAGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Mätning &amp; Larm.
        /// </summary>
        internal static string HEADER_MEASUREMENT_AND_ALARMS {
            get {
                return ResourceManager.GetString("HEADER_MEASUREMENT_AND_ALARMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Namn.
        /// </summary>
        internal static string HEADER_NAME {
            get {
                return ResourceManager.GetString("HEADER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Objektegenskaper.
        /// </summary>
        internal static string HEADER_OBJECT_PROPERTIES {
            get {
                return ResourceManager.GetString("HEADER_OBJECT_PROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Insticksprogram.
        /// </summary>
        internal static string HEADER_PLUGINS {
            get {
                return ResourceManager.GetString("HEADER_PLUGINS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Storlek.
        /// </summary>
        internal static string HEADER_SIZE {
            get {
                return ResourceManager.GetString("HEADER_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Typ.
        /// </summary>
        internal static string HEADER_TYPE {
            get {
                return ResourceManager.GetString("HEADER_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Version.
        /// </summary>
        internal static string HEADER_VERSION {
            get {
                return ResourceManager.GetString("HEADER_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Godkänt av:.
        /// </summary>
        internal static string LABEL_AUTHORIZED_BY {
            get {
                return ResourceManager.GetString("LABEL_AUTHORIZED_BY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Bakgrund:.
        /// </summary>
        internal static string LABEL_BACK_GROUND {
            get {
                return ResourceManager.GetString("LABEL_BACK_GROUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Kameratyp:.
        /// </summary>
        internal static string LABEL_CAMERA_TYPE {
            get {
                return ResourceManager.GetString("LABEL_CAMERA_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Upphovsrätt:.
        /// </summary>
        internal static string LABEL_COPYRIGHT {
            get {
                return ResourceManager.GetString("LABEL_COPYRIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Datum skapad.
        /// </summary>
        internal static string LABEL_CREATED {
            get {
                return ResourceManager.GetString("LABEL_CREATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Nuvarande....
        /// </summary>
        internal static string LABEL_CURRENT {
            get {
                return ResourceManager.GetString("LABEL_CURRENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Kund:.
        /// </summary>
        internal static string LABEL_CUSTOMER {
            get {
                return ResourceManager.GetString("LABEL_CUSTOMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Datum.
        /// </summary>
        internal static string LABEL_DATE {
            get {
                return ResourceManager.GetString("LABEL_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Tom samling.
        /// </summary>
        internal static string LABEL_EMPTY_COLLECTION {
            get {
                return ResourceManager.GetString("LABEL_EMPTY_COLLECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Filnamn.
        /// </summary>
        internal static string LABEL_FILE_NAME {
            get {
                return ResourceManager.GetString("LABEL_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Fil Info.
        /// </summary>
        internal static string LABEL_FILEINFO {
            get {
                return ResourceManager.GetString("LABEL_FILEINFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Filnamn:.
        /// </summary>
        internal static string LABEL_FILENAME {
            get {
                return ResourceManager.GetString("LABEL_FILENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Filter.
        /// </summary>
        internal static string LABEL_FILTER {
            get {
                return ResourceManager.GetString("LABEL_FILTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Funktion.
        /// </summary>
        internal static string LABEL_FUNCTION {
            get {
                return ResourceManager.GetString("LABEL_FUNCTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Hårdvara:.
        /// </summary>
        internal static string LABEL_HARDWOOD {
            get {
                return ResourceManager.GetString("LABEL_HARDWOOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Bild 0% alpha.
        /// </summary>
        internal static string LABEL_IMAGE_0PA {
            get {
                return ResourceManager.GetString("LABEL_IMAGE_0PA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Bild 50% alpha.
        /// </summary>
        internal static string LABEL_IMAGE_50PA {
            get {
                return ResourceManager.GetString("LABEL_IMAGE_50PA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Bildsamling.
        /// </summary>
        internal static string LABEL_IMAGE_COLLECTION {
            get {
                return ResourceManager.GetString("LABEL_IMAGE_COLLECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Bild datum:.
        /// </summary>
        internal static string LABEL_IMAGE_DATE {
            get {
                return ResourceManager.GetString("LABEL_IMAGE_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Bild informationen.
        /// </summary>
        internal static string LABEL_IMAGE_INFORMATION {
            get {
                return ResourceManager.GetString("LABEL_IMAGE_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Installerade insticksprogram.
        /// </summary>
        internal static string LABEL_INSTALLED_PLUGINS {
            get {
                return ResourceManager.GetString("LABEL_INSTALLED_PLUGINS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Välkommen till IrWare.
        /// </summary>
        internal static string LABEL_INTRODUCTION_HEADER {
            get {
                return ResourceManager.GetString("LABEL_INTRODUCTION_HEADER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar IR Filinformation.
        /// </summary>
        internal static string LABEL_IRFILE_INFORMATION {
            get {
                return ResourceManager.GetString("LABEL_IRFILE_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Språk.
        /// </summary>
        internal static string LABEL_LANGUAGE {
            get {
                return ResourceManager.GetString("LABEL_LANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Lins:.
        /// </summary>
        internal static string LABEL_LENS {
            get {
                return ResourceManager.GetString("LABEL_LENS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Länkningsproblem.
        /// </summary>
        internal static string LABEL_LINKING_ERROR {
            get {
                return ResourceManager.GetString("LABEL_LINKING_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Plats.
        /// </summary>
        internal static string LABEL_LOCATION {
            get {
                return ResourceManager.GetString("LABEL_LOCATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Modell:.
        /// </summary>
        internal static string LABEL_MODEL {
            get {
                return ResourceManager.GetString("LABEL_MODEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Datum ändrad.
        /// </summary>
        internal static string LABEL_MODIFIED {
            get {
                return ResourceManager.GetString("LABEL_MODIFIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar :Flera bildsamlingar.
        /// </summary>
        internal static string LABEL_MULTIPLE_IMAGE_COLLECTION {
            get {
                return ResourceManager.GetString("LABEL_MULTIPLE_IMAGE_COLLECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Annan information.
        /// </summary>
        internal static string LABEL_OTHER_INFORMATION {
            get {
                return ResourceManager.GetString("LABEL_OTHER_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Serienummer:.
        /// </summary>
        internal static string LABEL_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("LABEL_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Storlek.
        /// </summary>
        internal static string LABEL_SIZE {
            get {
                return ResourceManager.GetString("LABEL_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Tid:.
        /// </summary>
        internal static string LABEL_TIME {
            get {
                return ResourceManager.GetString("LABEL_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Version:.
        /// </summary>
        internal static string LABEL_VERSION {
            get {
                return ResourceManager.GetString("LABEL_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar &Om.
        /// </summary>
        internal static string MENU_ABOUT {
            get {
                return ResourceManager.GetString("MENU_ABOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Katalog.
        /// </summary>
        internal static string PANEL_FOLDERS {
            get {
                return ResourceManager.GetString("PANEL_FOLDERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Analysera.
        /// </summary>
        internal static string TAB_ANALYZE {
            get {
                return ResourceManager.GetString("TAB_ANALYZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Bibliotek.
        /// </summary>
        internal static string TAB_LIBRARY {
            get {
                return ResourceManager.GetString("TAB_LIBRARY", resourceCulture);
            }
        }
    }
}
