// 替身(stand-in)：主程序 rougou.exe 的替身，只把启动参数追加到工作目录下的 rougou.log。
using System;
using System.IO;

namespace Rougou
{
    static class Program
    {
        static void Main(string[] args)
        {
            File.AppendAllText("rougou.log", string.Join(" ", args) + Environment.NewLine);
        }
    }
}
