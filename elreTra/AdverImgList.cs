/*
 * Keeps a list of ad image items behind one lock so it can be replaced, searched by file name,
 * counted and walked in a loop. Every member takes the same lock object, so no reader sees the
 * list halfway through a swap. GetNext finds the current item by Guid and returns a clone of the
 * next one, going back to the first item after the last.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace elreTra
{
    public class AdverImgList
    {
        private object _listLock = null;
        private List<AdverImgItem> _list = null;
        public AdverImgList()
        {
            _listLock = new object();
            _list = new List<AdverImgItem>();
        }

        internal void Set( List<AdverImgItem> list)
        {
            lock (_listLock)
            {
                // The list passed in is kept as given, not copied, so a later Clear call also
                // empties the caller's list.
                _list.Clear();
                _list = list;
            }
        }
        /// <summary>
        /// 根据文件名查找广告
        /// </summary>
        /// <param name="imgName"></param>
        public AdverImgItem Get(string imgName)
        {
            lock (_listLock)
            {
                if (_list.Count >= 1 && !string.IsNullOrEmpty(imgName))
                {
                    // The match is exact and case-sensitive on the file name without its
                    // extension: "50" matches "50.png" but not "50.PNG". The first match wins, and
                    // null is returned when nothing matches.
                    return _list.FirstOrDefault(a => Path.GetFileNameWithoutExtension(a.FileName).Equals(imgName));
                }
                return null;
            }
        }
        /// <summary>
        /// 取得一个图片索引序列
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public AdverImgItem GetNext(AdverImgItem item)
        {
            lock (_listLock)
            {
                if (_list.Count >= 1)
                {
                    if (item == null)                   //默认第一个
                    {
                        // With no current item the loop starts at a clone of the first entry.
                        return (AdverImgItem)_list[0].Clone();
                    }

                    //根据当前Guid定位下一张图
                    int index = _list.FindIndex(a => a.Guid.Equals(item.Guid)) + 1;
                    // FindIndex gives -1 for an unknown Guid, so index becomes 0 and the first
                    // item comes back. With 3 items and the current one at position 2, index 3 is
                    // not below Count, so it goes back to 0.
                    index = _list.Count > index ? index : 0;

                    return (AdverImgItem)_list[index].Clone();
                }
                return null;
            }
        }
        /// <summary>
        /// 清空列表
        /// </summary>
        public void Clear()
        {
            lock (_listLock)
            {
                _list.Clear();
            }
        }
        /// <summary>
        /// 获取集合数量
        /// </summary>
        public int Count
        {
            get 
            {
                lock ( _listLock )
                {
                    return _list.Count;
                }
            }
        }
    }
}
