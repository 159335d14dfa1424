namespace FileViewer.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("FileViewer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Icon dtsymbol3_rNd_icon {
            get {
                return ((global::System.Drawing.Icon)(ResourceManager.GetObject("dtsymbol3_rNd_icon")));
            }
        }
        
        internal static global::System.Drawing.Bitmap HelpIcon2 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("HelpIcon2")));
            }
        }
    }
}
