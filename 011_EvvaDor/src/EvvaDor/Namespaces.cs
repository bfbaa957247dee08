// EvvaDor.cs imports these two namespaces of the framework and uses nothing from them; they are
// declared here, empty, so that its using lines resolve.
namespace LogistikInterface.IniFileHandling.Exceptions
{
}

namespace LogistikInterface.ImportTables
{
}
