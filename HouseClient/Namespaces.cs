// Namespaces that first-commit files import; the types they hold sit in their own files.
namespace HouseCommon.Helper
{
}

namespace HouseCommon
{
}
