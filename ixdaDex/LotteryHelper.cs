/*
 * Merges downloaded draw results into the shared draw history held in AppCoreProject.LotteryData.
 * Both public entry points turn raw items into parsed draws through FormatLotteryData and key the
 * current history by issue in a dictionary. They then overlay the parsed draws and pass the merged
 * dictionary to UpCacheLotteryData. That method trims the history to the newest 2000 issues,
 * publishes it on the UI thread and writes it to the cache file. UpLotteryData overlays only new
 * or changed issues and reports how many; ReplaceLotteryData overlays every parsed draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using kwBasety.Classs;
using static kwBasemo.App;
using elreTra.ProtocolArgs;
using kwCon;
using kwCore;

namespace ixdaDex
{
    /// <summary>
    /// 开奖数据跟新
    /// </summary>
    public static class LotteryHelper
    {
        /// <summary>
        /// 返回实际更新的记录数
        /// </summary>
        /// <param name="downList"></param>
        /// <param name="isPlaySound"></param>
        /// <returns></returns>
        public static int UpLotteryData(List<LotteryItem> downList, bool isPlaySound)
        {
            try
            {
                // Null or empty input returns 0 and leaves the history untouched. Any exception
                // returns -1, including the one ToDictionary throws when the history already holds
                // a duplicate issue.
                if (downList != null && downList.Count >= 1)
                {
                    var readyAddData = FormatLotteryData(downList);//整理格式化
                    List<CLottDataItem> realAddData = new List<CLottDataItem>();
                    var lotteryDataDic = AppCoreProject.LotteryData.ToDictionary(p => p.LottIssue);
                    for (int i = 0; i < readyAddData.Count; i++)
                    {
                        if (lotteryDataDic.ContainsKey(readyAddData[i].LottIssue))
                        {
                            // An existing issue is replaced when the new draw holds another count of
                            // numbers or its stored numbers contain a value missing from the new
                            // set; numbers that merely change order count as unchanged.
                            if (lotteryDataDic[readyAddData[i].LottIssue].LottNumb.Count != readyAddData[i].LottNumb.Count ||
                                lotteryDataDic[readyAddData[i].LottIssue].LottNumb.Except(readyAddData[i].LottNumb).Count() >= 1)
                            {
                                realAddData.Add(readyAddData[i]);
                            }
                        }
                        else
                        {
                            realAddData.Add(readyAddData[i]);
                        }
                    }
                    // When no issue is new or changed, nothing is saved and no sound plays, so a
                    // repeated download causes no file write. The return value counts changed
                    // parsed draws, which can be fewer than downList.Count because unparsable
                    // items are dropped.
                    if (realAddData.Count >= 1)
                    {
                        foreach (var item in realAddData)
                        {
                            lotteryDataDic[item.LottIssue] = item;
                        }
                        UpCacheLotteryData(lotteryDataDic, isPlaySound);
                    }
                    return realAddData.Count;
                }
                return 0;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        /// <summary>
        /// 替换所有开奖数据集合
        /// </summary>
        /// <param name="downList"></param>
        /// <param name="isPlaySound"></param>
        /// <returns></returns>
        public static bool ReplaceLotteryData(List<LotteryItem> downList, bool isPlaySound)
        {
            try
            {
                // Returns true even for null or empty input, which leaves the history as it is.
                // Every parsed draw overwrites the stored draw with the same issue, and issues
                // absent from downList stay.
                if (downList != null && downList.Count >= 1)
                {
                    var readyAddData = FormatLotteryData(downList);//整理格式化
                    var lotteryDataDic = AppCoreProject.LotteryData.ToDictionary(p => p.LottIssue);
                    for (int i = 0; i < readyAddData.Count; i++)
                    {
                        lotteryDataDic[readyAddData[i].LottIssue] = readyAddData[i];
                    }
                    UpCacheLotteryData(lotteryDataDic, isPlaySound);
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private static List<CLottDataItem> FormatLotteryData(List<LotteryItem> datas)
        {
            List<CLottDataItem> formattedData = new List<CLottDataItem>();
            if (datas.Count >= 1)
            {
                char[] fixedSeparators = new char[] { ',', '+', '=' };
                // The separator set is the fixed three plus every non-digit character in the first
                // item's code. For example, "01,05 08+12" adds the space, giving ',', '+', '=' and
                // ' '.
                var separators = fixedSeparators.Concat(Regex.Replace(datas.First().OpenCode, @"\d", "")).Distinct().ToArray();
                for (int i = 0; i < datas.Count; i++)
                {
                    List<int> numbers;
                    try
                    {
                        // A code with a piece that int.Parse rejects drops only that item, not the
                        // whole batch. Examples are an empty piece between two adjacent
                        // separators, or a separator that the first item's code did not contain.
                        numbers = datas[i].OpenCode.Split(separators).Select(p => int.Parse(p)).ToList();
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                    DateTime openTime;
                    // An unparsable open time still keeps the draw, with DateTime.MinValue as its
                    // time.
                    if (!DateTime.TryParse(datas[i].OpenTime, out openTime))
                    {
                        openTime = DateTime.MinValue;
                    }
                    formattedData.Add(new CLottDataItem { LottIssue = datas[i].Expect, LottNumb = numbers, OpenTime = openTime });
                }
            }
            return formattedData;
        }

        /// <summary>
        /// Replaces the shared draw history with the newest 2000 draws and saves them.
        /// </summary>
        /// <param name="dicData"></param>
        private static void UpCacheLotteryData(Dictionary<string, CLottDataItem> dicData, bool isPlaySound)
        {
            if (dicData.Count >= 1)
            {
                if (isPlaySound)
                {
                    new CoreMeth().PlaySound(kwBasety.Enums.EPlaySound.DownFinish);
                }
                // Issues sort as strings, so the order follows character comparison of the issue
                // text.
                var sortedData = dicData.Values.OrderBy(p => p.LottIssue).ToList();
                // With 2500 draws, Skip(500) keeps the last 2000. With 300 draws the skip count is
                // -1700, and Skip with a negative count keeps all 300.
                var newestData = sortedData.Skip(sortedData.Count() - 2000).ToList();//取最新2000数据
                // The history is assigned on the UI thread, and Invoke waits for that assignment,
                // so the file is written only after the new list is in place.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    AppCoreProject.LotteryData = newestData;
                }));
                new CacheInfo().SaveLotteryDataToFile(newestData);
            }
        }
    }
}
