/*
 * Turns an encrypted Sogou results page, given as a hex string, back into HTML text and strips the
 * paging control from it. Decode converts the hex to bytes, decrypts them with DES in ECB mode
 * using a fixed key, and reads the plaintext as GBK. It then passes the text to RemovePageNum,
 * which on PC cuts out the div holding the page marker and on mobile removes the next-page link
 * through RemovePageAhref.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Pro.ProBiddingAd.Sogou
{
    public class DecodeSogouHtml
    {
        public static string Decode(string pToDecrypt, bool isPc)
        {
            var des = new DESCryptoServiceProvider();
            des.Mode = CipherMode.ECB;
            // Two hex digits form one byte. With an odd length the final digit is ignored, and a
            // non-hex pair makes Convert.ToInt32 throw.
            var inputByteArray = new byte[pToDecrypt.Length / 2];
            for (int x = 0; x < pToDecrypt.Length / 2; x++)
            {
                int i = Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16);
                inputByteArray[x] = (byte)i;
            }
            des.Key = hexStr2ByteArr(SogouPageKey);
            // ECB mode does not use the IV, so only the key affects decryption.
            des.IV = hexStr2ByteArr(SogouPageKey);
            var ms = new MemoryStream();
            var cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock completes the last block and strips the padding; input that does not
            // decrypt cleanly raises a CryptographicException to the caller.
            cs.FlushFinalBlock();
            return RemovePageNum(Encoding.GetEncoding("GBK").GetString(ms.ToArray()), isPc);
        }
        /// <summary>
        /// Same hex-to-bytes conversion as in Decode, used here for the constant key.
        /// </summary>
        private static byte[] hexStr2ByteArr(string strIn)
        {

            char[] arrB = strIn.ToArray<char>();
            int iLen = arrB.Length;

            var arrOut = new byte[iLen / 2];
            for (int i = 0; i < iLen; i += 2)
            {
                string strTmp = new string(arrB, i, 2);
                arrOut[i / 2] = Convert.ToByte(strTmp, 16);
            }

            return arrOut;
        }

        private static string RemovePageNum(string pagePrviewContent, bool isPc)
        {
            string tempContent = pagePrviewContent;
            if (string.IsNullOrEmpty(pagePrviewContent))
            {
                return tempContent;
            }
            if (isPc)
            {
                //如果不是抓取第一页   PC版本需要手工移除div广告
                int tmpIndex = pagePrviewContent.IndexOf("sogou_page_");
                if (tmpIndex > -1)
                {

                    // The div holding the marker is taken to be the nearest "<div" before it.
                    int indexOfDiv = pagePrviewContent.Substring(0, tmpIndex + 1).LastIndexOf("<div");
                    //找到闭合div
                    int indexOfCloseDiv = pagePrviewContent.Substring(indexOfDiv).IndexOf("</div>") + indexOfDiv;
                    //判断div是否嵌套,如果嵌套，
                    string adPageContent = pagePrviewContent.Substring(indexOfDiv + "<div".Length, indexOfCloseDiv - indexOfDiv - "<div".Length + 1);
                    // Counts the "<div" openings between that div and the first "</div>". Each
                    // inner div uses up one closing tag, so that many further "</div>" tags are
                    // skipped to reach the outer close. For "<div x>sogou_page_<div>1</div></div>"
                    // the count is 1, so the second "</div>" ends the cut.
                    int numOfAdditionalDiv = (adPageContent.Length - adPageContent.Replace("<div", "").Length) / "<div".Length;
                    int lastCloseIndex = indexOfCloseDiv;
                    int countOfCLoseFlag = "</div>".Length;
                    if (numOfAdditionalDiv > 0)
                    {
                        string tmpContent = pagePrviewContent.Substring(indexOfCloseDiv + countOfCLoseFlag);
                        while (numOfAdditionalDiv > 0)
                        {
                            int tmpIndexOfCloseDiv = tmpContent.IndexOf("</div>");
                            if (tmpIndexOfCloseDiv > -1)
                            {
                                lastCloseIndex += tmpIndexOfCloseDiv + countOfCLoseFlag;
                                tmpContent = tmpContent.Substring(tmpIndexOfCloseDiv + countOfCLoseFlag);
                                numOfAdditionalDiv--;
                            }
                            else
                            {
                                // If fewer closing tags remain than expected, the cut ends at the
                                // last one found.
                                break;
                            }

                        }
                    }

                    return pagePrviewContent.Remove(indexOfDiv, lastCloseIndex - indexOfDiv + countOfCLoseFlag + 1);
                }
                else
                {
                    return tempContent;
                }
            }
            else
            {
                return RemovePageAhref(pagePrviewContent, "<span>下一页");
            }
        }

        private static string RemovePageAhref(string pagePriviewContent, string strPattern)
        {
            int nIndex = pagePriviewContent.IndexOf(strPattern);
            string src = pagePriviewContent;
            if (nIndex != -1)
            {
                //find the startor of "<a"
                int sIndex = pagePriviewContent.Substring(0, nIndex + 1).LastIndexOf("<a");
                // The search starts one character past the match, and adding nIndex rather than
                // nIndex + 1 makes the Remove below end right after "/a>".
                int eIndex = pagePriviewContent.Substring(nIndex + 1).IndexOf("/a>") + nIndex;
                src = pagePriviewContent.Remove(sIndex, eIndex + "/a>".Length - sIndex + 1);
            }
            return src;
        }
        private const string SogouPageKey = "EE62EE40F3A8A842";
    }
}
