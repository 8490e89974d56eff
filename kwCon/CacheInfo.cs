/*
 * Keeps two caches. The draw data is stored as JSON through Store in the game folder. Plan-test
 * number lists are stored as plain text under the user folder, with one subfolder per test enum
 * member and one file per id. The text format is one entry per line with space-separated numbers,
 * and reading splits it back the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using kwBasemo;
using kwBasety.Classs;

namespace kwCon
{
    /// <summary>
    /// 缓存：开奖数据与方案检测的号码
    /// </summary>
    public interface ICacheInfo
    {
        List<string[]> ReadPlanTestCacheFile(string filePath);
        string SavePlanTestCacheFile(Enum choiceTestName, List<string[]> resourceData, string id);
        void DeletePlanTestCache(Enum choiceTestName);
    }

    public class CacheInfo : ICacheInfo
    {
        private static string LotteryDataPath
        {
            // Outside Store.UserFolder, so EmptySetting leaves this file in place.
            get { return Path.Combine(App.HelpwinPathProject.GameFolder, "LotteryData.json"); }
        }

        public void SaveLotteryDataToFile(List<CLottDataItem> data)
        {
            Store.Write(LotteryDataPath, data);
        }

        /// <summary>
        /// 缓存的开奖数据；没有时为空表
        /// </summary>
        public List<CLottDataItem> ReadLotteryDataFile()
        {
            return Store.Read(LotteryDataPath, () => new List<CLottDataItem>());
        }

        private static string PlanTestFolder(Enum choiceTestName)
        {
            return Path.Combine(Store.UserFolder, "PlanTest", choiceTestName.ToString());
        }

        /// <summary>
        /// 每注一行、号码以空格分隔，文件名为 id；返回文件路径
        /// </summary>
        public string SavePlanTestCacheFile(Enum choiceTestName, List<string[]> resourceData, string id)
        {
            Directory.CreateDirectory(PlanTestFolder(choiceTestName));
            string path = Path.Combine(PlanTestFolder(choiceTestName), id + ".txt");
            // Overwrites any earlier file with the same id.
            File.WriteAllLines(path, resourceData.Select(a => string.Join(" ", a)));
            return path;
        }

        public List<string[]> ReadPlanTestCacheFile(string filePath)
        {
            // A missing file gives an empty list. A blank line reads back as an empty array
            // because empty entries are dropped.
            return File.Exists(filePath) ? File.ReadAllLines(filePath).Select(a => a.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToList() : new List<string[]>();
        }

        /// <summary>
        /// 删除该检测玩法的全部缓存文件
        /// </summary>
        public void DeletePlanTestCache(Enum choiceTestName)
        {
            if (Directory.Exists(PlanTestFolder(choiceTestName)))
            {
                // Recursive, so every id file under this member's folder is deleted with it.
                Directory.Delete(PlanTestFolder(choiceTestName), true);
            }
        }
    }
}
