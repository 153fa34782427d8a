/*
 * Holds the version and update address read from the system file, exposing each private field
 * through a plain get and set property with no checks.
 */
namespace AutoUpdate
{
    /// <summary>
    /// 更新信息类
    /// </summary>
    public class UpdateInfo
    {
        /// <summary>
        /// 服务器版本号
        /// </summary>
        private string version;

        /// <summary>
        /// 更新地址
        /// </summary>
        private string updateUrl;
        
        public string _version
        {
            set { this.version = value; }
            get { return this.version; }
        }
        
        public string _updateUrl
        {
            set { this.updateUrl = value; }
            get { return this.updateUrl; }
        }
        
    }
}
