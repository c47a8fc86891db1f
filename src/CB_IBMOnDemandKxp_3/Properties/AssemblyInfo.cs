using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// ExportConnector.Id reads this GUID.
[assembly: Guid("6f1d3c52-8a47-4e0b-9c2d-3b5e7a914f08")]
[assembly: InternalsVisibleTo("CB_IBMOnDemandKxp_3.Tests")]
