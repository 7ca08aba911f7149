/*
 * Fetches the full category tree through the shared API client, sending empty data and no user
 * token.
 */
namespace baixing.api
{
    public class Category
    {
        private Category() { }

        /// <summary>
        /// 取得所有类目信息
        /// </summary>
        /// <returns>所有类目信息</returns>
        public static string all()
        {
            var bx = BaixingAPI.getInstance("");
            string rt = bx.execute("Category.all", "", "");
            return rt;
        }
    }
}
