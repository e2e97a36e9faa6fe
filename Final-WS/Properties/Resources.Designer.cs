namespace ImageProcessing_FM.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ImageProcessing_FM.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WelmeZa JPEG2000 Gateway.
        /// </summary>
        internal static string AppName {
            get {
                return ResourceManager.GetString("AppName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WelmeZa JPEG2000 Gateway.
        /// </summary>
        internal static string BasicComponent {
            get {
                return ResourceManager.GetString("BasicComponent");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The folder does not exist..
        /// </summary>
        internal static string FolderNotExist {
            get {
                return ResourceManager.GetString("FolderNotExist");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The settings file cannot be read; repair or remove it to edit the jobs.
        /// </summary>
        internal static string strFileOpenFailed {
            get {
                return ResourceManager.GetString("strFileOpenFailed");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The profiles folder cannot be written: the default profile was not created..
        /// </summary>
        internal static string strErrFolderAccess {
            get {
                return ResourceManager.GetString("strErrFolderAccess");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose a profile..
        /// </summary>
        internal static string mesSetProfile {
            get {
                return ResourceManager.GetString("mesSetProfile");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The input, output, errors and archive folders must be separate folders, none inside another..
        /// </summary>
        internal static string mesSeparateFolders {
            get {
                return ResourceManager.GetString("mesSeparateFolders");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose an input folder..
        /// </summary>
        internal static string mesSelectInputFolder {
            get {
                return ResourceManager.GetString("mesSelectInputFolder");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The input folder does not exist..
        /// </summary>
        internal static string mesCheckInputFolder {
            get {
                return ResourceManager.GetString("mesCheckInputFolder");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose an output folder..
        /// </summary>
        internal static string mesSelectOutputFolder {
            get {
                return ResourceManager.GetString("mesSelectOutputFolder");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The errors folder does not exist..
        /// </summary>
        internal static string mesCheckErrorsFolder {
            get {
                return ResourceManager.GetString("mesCheckErrorsFolder");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a file filter, e.g. *.pdf..
        /// </summary>
        internal static string mesSetFilter {
            get {
                return ResourceManager.GetString("mesSetFilter");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a template for the file name..
        /// </summary>
        internal static string mesSetTemplate {
            get {
                return ResourceManager.GetString("mesSetTemplate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose an archive folder..
        /// </summary>
        internal static string mesSelectArchiveFolder {
            get {
                return ResourceManager.GetString("mesSelectArchiveFolder");
            }
        }
    }
}
