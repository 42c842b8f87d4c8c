/*
 * Holds a thread-safe queue of log lines that producers enqueue and a consumer drains.
 */
using System.Collections.Concurrent;

namespace DataTransport
{
    /// <summary>
    /// 运行日志队列：后台任务写入，主窗体定时取出显示并写入日志文件
    /// </summary>
    public class WriteLogClass
    {
        public static readonly ConcurrentQueue<string> Queue = new ConcurrentQueue<string>();
    }
}
