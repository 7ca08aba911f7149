// Namespaces that first-commit files import; the types they hold sit in their own files.
namespace HouseCommon.Helper
{
}

namespace HouseCommon
{
}

namespace Openlab.Utils.Encryption
{
}

namespace Openlab.Utils.Crawl
{
}

namespace Openlab.Utils.Http
{
}

namespace Openlab.Utils.Collections
{
}

namespace Openlab.Common
{
}

namespace Openlab.Common.Model
{
}

namespace Openlab.Common.Interface
{
}

namespace Openlab.Common.Logging
{
}

namespace Openlab.Common.Utils
{
}

namespace Common
{
}

namespace Common.Logging
{
}

namespace HouseCommon.Model
{
}

namespace HouseCommon.Utility
{
}

namespace HouseCommon.Domain
{
}

namespace HousePostCommon
{
}

namespace HousePostCommon.Common
{
}

namespace HousePostCommon.Helper
{
}

namespace SyveTor.Util
{
}

namespace SyveTor.Entities
{
}

namespace SyveTor.HousePost
{
}

namespace HouseClient.Cache
{
}

namespace HouseClient.DBHelper.Entity
{
}

namespace HouseClient.CollectInfoBusiness
{
}

namespace HouseClient.WebInfoExtracter.FieldExtracters
{
}
