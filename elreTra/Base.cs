/*
 * Implements IBase as a thin front that passes each call to a helper. DownHelper does HTTP
 * downloads, DownUpFile does package updates, AdvFiles does ad images and lists, and Connect
 * supplies the user service client. The only state is one static SerToken shared by all Base
 * instances. SetClientSers replaces it and the getter reads it back, so the getter returns null
 * until a setter has run. Each ad call builds a new AdvFiles, so no ad data is kept between calls.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using elreTra.BaseMethod;
using elreTra.LotterySer;
using System.ServiceModel;
using System.Xml.Linq;
using elreTra.AppUserService;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;


namespace elreTra
{
    public class Base : IBase
    {
        #region ClientServer

        /// <summary>
        /// Static, so every Base instance sees the same token, and the last SetClientSers call
        /// wins. No lock guards it.
        /// </summary>
        private static SerToken _clientServer;
        /// <summary>
        /// 设置登录秘匙
        /// </summary>
        public SerToken SetClientSers( KeyValuePair<string,int> address, string uri)
        {
            _clientServer = new SerToken(address,uri);

            return _clientServer;
        }
        /// <summary>
        /// 获取登录秘匙
        /// </summary>
        public SerToken GetClientSers()
        {
            return _clientServer;
        }

        /// <summary>
        /// This overload returns the shared client that Connect caches; Connect builds a new one
        /// only when the address changes or the cached one is not open.
        /// </summary>
        public FreeUserSerClient GetClientSers( string address)
        {
            return Connect.GetClientSer( address );
        }

        #endregion

        /// <summary>
        /// 从Http服务下载strxaml
        /// </summary>
        /// <param name="downUri"></param>
        /// <returns>xaml</returns>
        public XElement HttpDownXaml(string downUri)
        {
            return DownHelper.HttpDownXaml(downUri);
        }
        /// <summary>
        /// 从Http服务下载file
        /// </summary>
        /// <param name="downUri"></param>
        /// <param name="saveFilePath"></param>
        /// <returns>true:成功</returns>
        public bool HttpDownFile(string downUri, string saveFilePath)
        {
            return DownHelper.HttpDownFile(downUri, saveFilePath);
        }
        /// <summary>
        /// 更新本地包
        /// </summary>
        /// <param name="downUri"></param>
        /// <returns>true:成功</returns>
        public bool UpDateUpFile(string downUri)
        {
            // A new DownUpFile is made for each call, so updates share no state here.
            DownUpFile upFile = new DownUpFile();
            return upFile.UpDateUpFile(downUri);
        }

        /// <summary>
        /// 文件:Key-文件名,Value-tag
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public KeyValuePair<ImageSource, string> GetImg( string filePath, string imgName )
        {
            // Per the return type, the Key is the image itself as an ImageSource, not a file name,
            // and the Value is the tag string.
            AdvFiles adv = new AdvFiles();
            return adv.GetImg( filePath, imgName );
        }
        /// <summary>
        /// 获取广告图片列表字节数组
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public KeyValuePair<byte[], string> GetImgByte( string filePath, string imgName )
        {
            AdvFiles adv = new AdvFiles();
            return adv.GetImgByte( filePath, imgName );
        }

        /// <summary>
        /// 获取广告集合
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public AdverImgList GetAdverImgList(string filePath)
        {
            AdvFiles adv = new AdvFiles();
            return adv.GetAdverImgList(filePath);
        }
        /// <summary>
        /// 获取广告Text集合
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public AdverImgList GetAdverTextList( string filePath )
        {
            // Text ads come back in the same AdverImgList type used for image ads.
            AdvFiles adv = new AdvFiles();
            return adv.GetAdverTextList( filePath );
        }

    }    
}
