using SellaVia.SoftReg.Auto.Properties;
using SellaVia.Logging;

namespace SellaVia.SoftReg.Auto.Class
{public enum Gender { none, male, female };
}
