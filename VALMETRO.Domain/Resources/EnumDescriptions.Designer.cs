#pragma warning disable 1591

namespace VALMETRO.Domain.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized enum descriptions.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EnumDescriptions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EnumDescriptions() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALMETRO.Domain.Resources.EnumDescriptions", typeof(EnumDescriptions).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AllDossiers {
            get {
                return ResourceManager.GetString("AllDossiers", resourceCulture);
            }
        }
        
        public static string AnyDocument {
            get {
                return ResourceManager.GetString("AnyDocument", resourceCulture);
            }
        }
        
        public static string AppealOnReview {
            get {
                return ResourceManager.GetString("AppealOnReview", resourceCulture);
            }
        }
        
        public static string Closed {
            get {
                return ResourceManager.GetString("Closed", resourceCulture);
            }
        }
        
        public static string FeedbackFromEmployer {
            get {
                return ResourceManager.GetString("FeedbackFromEmployer", resourceCulture);
            }
        }
        
        public static string HandlingOfAppeal {
            get {
                return ResourceManager.GetString("HandlingOfAppeal", resourceCulture);
            }
        }
        
        public static string InfraDocuments {
            get {
                return ResourceManager.GetString("InfraDocuments", resourceCulture);
            }
        }
        
        public static string LetterSent {
            get {
                return ResourceManager.GetString("LetterSent", resourceCulture);
            }
        }
        
        public static string NoDocuments {
            get {
                return ResourceManager.GetString("NoDocuments", resourceCulture);
            }
        }
        
        public static string RegularDocuments {
            get {
                return ResourceManager.GetString("RegularDocuments", resourceCulture);
            }
        }
        
        public static string ReviewByCommittee {
            get {
                return ResourceManager.GetString("ReviewByCommittee", resourceCulture);
            }
        }
        
        public static string ReviewByCoordinator {
            get {
                return ResourceManager.GetString("ReviewByCoordinator", resourceCulture);
            }
        }
        
        public static string SentToInfrastructureManagers {
            get {
                return ResourceManager.GetString("SentToInfrastructureManagers", resourceCulture);
            }
        }
        
        public static string Verification {
            get {
                return ResourceManager.GetString("Verification", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
