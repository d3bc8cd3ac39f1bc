// Stands in for namespaces of the outside UI suite that the callers import but take no type from; each needs a type to exist.
namespace DevExpress.XtraEditors.Data { internal class Marker { } }
namespace DevExpress.XtraGrid.Bands { internal class Marker { } }
namespace DevExpress.XtraGrid.Popup { internal class Marker { } }
namespace DevExpress.XtraGrid.Views.Base.ViewInfo { internal class Marker { } }
namespace DevExpress.XtraLayout.Customization { internal class Marker { } }
namespace DevExpress.XtraNavBar.ViewInfo { internal class Marker { } }
namespace DevExpress.XtraPrinting { internal class Marker { } }
