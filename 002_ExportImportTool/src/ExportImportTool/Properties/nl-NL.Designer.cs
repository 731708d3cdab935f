namespace ExportImportTool.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class nl_NL {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal nl_NL() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ExportImportTool.Properties.nl-NL", typeof(nl_NL).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AllData {
            get {
                return ResourceManager.GetString("AllData", resourceCulture);
            }
        }
        
        internal static string ApplicationTitle {
            get {
                return ResourceManager.GetString("ApplicationTitle", resourceCulture);
            }
        }
        
        internal static string ButtonBrowse {
            get {
                return ResourceManager.GetString("ButtonBrowse", resourceCulture);
            }
        }
        
        internal static string ButtonCancel {
            get {
                return ResourceManager.GetString("ButtonCancel", resourceCulture);
            }
        }
        
        internal static string ButtonCreateNewUser {
            get {
                return ResourceManager.GetString("ButtonCreateNewUser", resourceCulture);
            }
        }
        
        internal static string ButtonFinish {
            get {
                return ResourceManager.GetString("ButtonFinish", resourceCulture);
            }
        }
        
        internal static string ButtonMatchUser {
            get {
                return ResourceManager.GetString("ButtonMatchUser", resourceCulture);
            }
        }
        
        internal static string ButtonNext {
            get {
                return ResourceManager.GetString("ButtonNext", resourceCulture);
            }
        }
        
        internal static string ButtonPrevious {
            get {
                return ResourceManager.GetString("ButtonPrevious", resourceCulture);
            }
        }
        
        internal static string CheckApplyForAll {
            get {
                return ResourceManager.GetString("CheckApplyForAll", resourceCulture);
            }
        }
        
        internal static string CheckPath {
            get {
                return ResourceManager.GetString("CheckPath", resourceCulture);
            }
        }
        
        internal static string CustomRange {
            get {
                return ResourceManager.GetString("CustomRange", resourceCulture);
            }
        }
        
        internal static string ExportStrategy {
            get {
                return ResourceManager.GetString("ExportStrategy", resourceCulture);
            }
        }
        
        internal static string ExportTo {
            get {
                return ResourceManager.GetString("ExportTo", resourceCulture);
            }
        }
        
        internal static string FromDate {
            get {
                return ResourceManager.GetString("FromDate", resourceCulture);
            }
        }
        
        internal static string ImportFrom {
            get {
                return ResourceManager.GetString("ImportFrom", resourceCulture);
            }
        }
        
        internal static string ImportStrategy {
            get {
                return ResourceManager.GetString("ImportStrategy", resourceCulture);
            }
        }
        
        internal static string ImportUser {
            get {
                return ResourceManager.GetString("ImportUser", resourceCulture);
            }
        }
        
        internal static string ImportUsersMessage {
            get {
                return ResourceManager.GetString("ImportUsersMessage", resourceCulture);
            }
        }
        
        internal static string SelectUserInList {
            get {
                return ResourceManager.GetString("SelectUserInList", resourceCulture);
            }
        }
        
        internal static string ToDate {
            get {
                return ResourceManager.GetString("ToDate", resourceCulture);
            }
        }
        
        internal static string WarningCaption {
            get {
                return ResourceManager.GetString("WarningCaption", resourceCulture);
            }
        }
    }
}
