#pragma warning disable 1591

namespace SELDALIA.Droid {
    public partial class Resource {
        
        public partial class Attribute {
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute() {
            }
        }
    }
}
#pragma warning restore 1591
