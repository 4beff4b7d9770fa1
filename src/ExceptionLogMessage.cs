using System;

namespace LogServer
{
    /// <summary>
    /// Error report that travels as the log4net message object. ExceptionLayout reads each property
    /// of it by name.
    /// </summary>
    public class ExceptionLogMessage
    {
        /// <summary>
        /// 操作者
        /// </summary>
        public string Operationer { get; set; }//系统操作者
        /// <summary>
        /// 操作IP
        /// </summary>
        public string IP { get; set; }//IP
        /// <summary>
        /// 用户头部信息
        /// </summary>
        public string Header { get; set; }//用户头部信息
        /// <summary>
        /// 页面出错信息
        /// </summary>
        public string Url { get; set; }//页面出错信息
        /// <summary>
        /// 系统方法
        /// </summary>
        public string ActionName { get; set; }//系统方法
        public Exception exception { get; set; }//内部异常
        public override string ToString()
        {
            // Used when the layout prints the plain message. A null exception prints as an empty
            // field.
            return string.Format("功能点：{0} \n操作者：{1} \nIP：{2} \n头部信息：{3} \n来自页面：{4} 错误信息：{5}", ActionName, Operationer, IP, Header,Url, exception?.ToString());
        }
    }
}
