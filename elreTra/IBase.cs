/*
 * Declares the operations a base implementation offers: setting and getting service clients, HTTP
 * downloads of XAML or files, and loading images or ad lists from a file path.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Xml.Linq;
using elreTra.AppUserService;
using elreTra.LotterySer;

namespace elreTra
{
    public interface IBase
    {
        SerToken SetClientSers(KeyValuePair<string, int> address, string uri);
        SerToken GetClientSers();
        FreeUserSerClient GetClientSers(string address);
        XElement HttpDownXaml(string downUri);
        bool HttpDownFile(string downUri, string saveFilePath);
        bool UpDateUpFile(string downUri);
        /// <summary>
        /// The image loaders return the image together with a string paired to it.
        /// </summary>
        KeyValuePair<ImageSource, string> GetImg(string filePath, string imgName);
        KeyValuePair<byte[], string> GetImgByte(string filePath, string imgName);
        AdverImgList GetAdverImgList(string filePath);
        AdverImgList GetAdverTextList(string filePath);
    }
}
