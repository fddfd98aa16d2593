/*
 * Parses three embedded strings into a cached list of provinces, each holding its cities, and
 * answers lookups of a city by name, by code or by an external bidding region code, and of a
 * province by code. ProvinceData supplies province codes and names, and CityData supplies city
 * codes and names. CityMap assigns city codes to each province code and sets each city's parent
 * code. The list is built lazily under a lock on the first read of ProvinceItems, and lookups read
 * it only through that getter. Lookups return the cached item objects themselves; when a non-empty
 * key matches nothing, they log an error and return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.API;
using Pro.API.Shenma;
using Pro.Log;

namespace Pro.ProBiddingAd.Shenma.Common
{
    /// <summary>
    /// 地区管理器
    /// </summary>
    public class ShenmaWebRegionManager
    {
        #region 字段

        /// <summary>
        /// 省份
        /// </summary>
        private static string ProvinceData = "1:北京,2:上海,3:天津,4:广东,5:福建,8:海南,9:安徽,10:贵州,11:甘肃,12:广西,13:河北,14:河南,15:黑龙江,16:湖北,17:湖南,18:吉林,19:江苏,20:江西,21:辽宁,22:内蒙古,23:宁夏,24:青海,25:山东,26:山西,27:陕西,28:四川,29:西藏,30:新疆,31:云南,32:浙江,33:重庆,34:香港,35:台湾,36:澳门,37:国外";

        /// <summary>
        /// 城市全部
        /// </summary>
        private static string CityData = "1:北京,2:上海,3:天津,4:广州,5:深圳,6:厦门,7:福州,11:珠海,15:潮州,16:东莞,17:佛山,18:河源,19:惠州,20:江门,21:揭阳,22:茂名,23:梅州,24:清远,25:汕头,26:汕尾,27:韶关,28:阳江,29:云浮,30:湛江,31:肇庆,32:中山,33:龙岩,34:南平,35:宁德,36:莆田,37:泉州,38:三明,39:漳州,40:白沙黎族自治县,42:昌江黎族自治县,43:澄迈,44:定安,45:东方,46:海口,47:乐东黎族自治县,48:临高,49:陵水黎族自治县,50:琼海,52:三亚,53:屯昌,54:万宁,55:文昌,56:五指山,57:儋州,58:保亭黎族苗族自治县,59:琼中黎族苗族自治县,60:安庆,61:蚌埠,62:巢湖,63:池州,64:滁州,65:阜阳,66:合肥,67:淮北,68:淮南,69:黄山,70:六安,71:马鞍山,72:宿州,73:铜陵,74:芜湖,75:宣城,76:亳州,77:重庆,78:香港,79:台湾,80:杭州,81:湖州,82:嘉兴,83:金华,84:丽水,85:宁波,86:绍兴,87:台州,88:温州,89:舟山,90:衢州,91:保山,92:楚雄彝族自治州,93:大理白族自治州,94:德宏傣族景颇族自治州,95:迪庆藏族自治州,96:红河哈尼族彝族自治州,97:昆明,98:丽江,99:临沧,100:怒江傈傈族自治州,101:曲靖,102:普洱,103:文山壮族苗族自治州,104:西双版纳傣族自治州,105:玉溪,106:昭通,107:阿克苏,108:阿拉尔,109:巴音郭楞蒙古自治州,110:博尔塔拉蒙古自治州,111:昌吉回族自治州,112:哈密,113:和田,114:喀什,115:克拉玛依,117:石河子,118:图木舒克,119:吐鲁番,120:乌鲁木齐,121:五家渠,122:伊犁哈萨克自治州,123:克孜勒苏柯尔克孜自治州,124:阿里,125:昌都,126:拉萨,127:林芝,128:那曲,129:日喀则,130:山南,131:阿坝藏族羌族自治州,132:巴中,133:成都,134:达州,135:德阳,136:甘孜藏族自治州,137:广安,138:广元,139:乐山,140:凉山彝族自治州,141:眉山,142:绵阳,143:南充,144:内江,145:攀枝花,146:遂宁,147:雅安,148:宜宾,149:资阳,150:自贡,151:泸州,152:安康,153:宝鸡,154:汉中,155:商洛,156:铜川,157:渭南,158:西安,159:咸阳,160:延安,161:榆林,162:长治,163:大同,164:晋城,165:晋中,166:临汾,167:吕梁,168:朔州,169:太原,170:忻州,171:阳泉,172:运城,173:滨州,174:德州,175:东营,176:菏泽,177:济南,178:济宁,179:莱芜,180:聊城,181:临沂,182:青岛,183:日照,184:泰安,185:威海,186:潍坊,187:烟台,188:枣庄,189:淄博,190:果洛藏族自治州,191:海北藏族自治州,192:海东,193:海南藏族自治州,194:海西蒙古族藏族自治州,195:黄南藏族自治州,196:西宁,197:玉树藏族自治州,198:阿拉善盟,199:巴彦淖尔盟,200:包头,201:赤峰,202:鄂尔多斯,203:呼和浩特,204:呼伦贝尔,205:通辽,206:乌海,207:乌兰察布盟,208:锡林郭勒盟,209:兴安盟,210:固原,211:石嘴山,212:吴忠,213:银川,214:鞍山,215:本溪,216:朝阳,217:大连,218:丹东,219:抚顺,220:阜新,221:葫芦岛,222:锦州,223:辽阳,224:盘锦,225:沈阳,226:铁岭,227:营口,228:抚州,229:赣州,230:吉安,231:景德镇,232:九江,233:南昌,234:萍乡,235:上饶,236:新余,237:宜春,238:鹰潭,239:常州,240:淮安,241:连云港,242:南京,243:南通,244:苏州,245:宿迁,246:泰州,247:无锡,248:徐州,249:盐城,250:扬州,251:镇江,252:常德,253:长沙,254:郴州,255:衡阳,256:怀化,257:娄底,258:邵阳,259:湘潭,260:湘西土家族苗族自治州,261:益阳,262:永州,263:岳阳,264:株洲,265:张家界,266:白城,267:白山,268:长春,269:吉林,270:辽源,271:四平,272:松原,273:通化,274:延边朝鲜族自治州,275:鄂州,276:恩施土家族苗族自治州,277:黄冈,278:黄石,279:荆门,280:荆州,281:潜江,282:神农架林区,283:十堰,284:随州,285:天门,286:武汉,287:仙桃,288:咸宁,289:襄阳,290:孝感,291:宜昌,292:大庆,293:大兴安岭,294:哈尔滨,295:鹤岗,296:黑河,297:鸡西,298:佳木斯,299:牡丹江,300:七台河,301:齐齐哈尔,302:双鸭山,303:绥化,304:伊春,305:安阳,306:鹤壁,307:济源,308:焦作,309:开封,310:洛阳,311:南阳,312:平顶山,313:三门峡,314:商丘,315:新乡,316:信阳,317:许昌,318:郑州,319:周口,320:驻马店,321:漯河,322:濮阳,323:保定,324:沧州,325:承德,326:邯郸,327:衡水,328:廊坊,329:秦皇岛,330:石家庄,331:唐山,332:邢台,333:张家口,334:百色,335:北海,336:崇左,337:防城港,338:桂林,339:贵港,340:河池,341:贺州,342:来宾,343:柳州,344:南宁,345:钦州,346:梧州,347:玉林,348:白银,349:定西,350:甘南藏族自治州,351:嘉峪关,352:金昌,353:酒泉,354:兰州,355:临夏回族自治州,356:陇南,357:平凉,358:庆阳,359:天水,360:武威,361:张掖,362:安顺,363:毕节,364:贵阳,365:六盘水,366:黔东南苗族侗族自治州,367:黔南布依族苗族自治州,368:黔西南布依族苗族自治州,369:铜仁,370:遵义,371:澳门,372:其他国家和地区,379:新加坡,380:马来西亚,381:印度尼西亚,382:时代,383:韩国,384:阿勒泰,385:塔城,386:美国,387:欧洲,388:三沙,389:洋浦,390:泸州,391:中卫,392:平潭";

        /// <summary>
        /// 相应的城市代码
        /// </summary>
        private static string CityMap = " 1: [1]; 2: [2]; 3: [3]; 4: [4, 5, 11, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32]; 5: [6, 7, 33, 34, 35, 36, 37, 38, 39, 392]; 8: [40, 42, 43, 44, 45, 46, 47, 48, 49, 50, 52, 53, 54, 55, 56, 57, 58, 59, 388, 389]; 9: [60, 61,62, 63, 64, 65, 66, 67, 68, 69, 70, 71, 72, 73, 74, 75, 76]; 10: [362, 363, 364, 365, 366, 367, 368, 369, 370]; 11: [348, 349, 350, 351, 352, 353, 354, 355, 356, 357, 358, 359, 360, 361]; 12: [334, 335, 336, 337, 338, 339, 340, 341, 342, 343, 344, 345, 346, 347]; 13: [323, 324, 325, 326, 327, 328, 329, 330, 331, 332, 333]; 14: [305, 306, 307, 308, 309, 310, 311, 312, 313, 314, 315, 316, 317, 318, 319, 320, 321, 322]; 15: [292, 293, 294, 295, 296, 297, 298, 299, 300, 301, 302, 303, 304]; 16: [275, 276, 277, 278, 279, 280, 281, 282, 283, 284, 285, 286, 287, 288, 289, 290, 291]; 17: [252, 253, 254, 255, 256, 257, 258, 259, 260, 261, 262, 263, 264, 265]; 18: [266, 267, 268, 269, 270, 271, 272, 273, 274]; 19: [239, 240, 241, 242, 243, 244, 245, 246, 247, 248, 249, 250, 251]; 20: [228, 229, 230, 231, 232, 233, 234, 235, 236, 237, 238]; 21: [214, 215, 216, 217, 218, 219, 220, 221, 222, 223, 224, 225, 226, 227]; 22: [198, 199, 200, 201, 202, 203, 204, 205, 206, 207, 208, 209]; 23: [210, 211, 212, 213, 391]; 24: [190, 191, 192, 193, 194, 195, 196, 197]; 25: [173, 174, 175, 176, 177, 178, 179, 180, 181, 182, 183, 184, 185, 186, 187, 188, 189]; 26: [162, 163, 164, 165, 166, 167, 168, 169, 170, 171, 172]; 27: [152, 153, 154, 155, 156, 157, 158, 159, 160, 161]; 28: [131, 132, 133, 134, 135, 136, 137, 138, 139, 140, 141, 142, 143, 144, 145, 146, 147, 148, 149, 150, 390]; 29: [124, 125, 126, 127, 128, 129, 130]; 30: [107, 108, 109, 110, 111, 112, 113, 114, 115, 117, 118, 119, 120, 121, 122, 123, 384, 385]; 31: [91, 92, 93, 94, 95, 96, 97, 98, 99, 100, 101, 102, 103, 104, 105, 106]; 32: [80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 90]; 33: [77]; 34: [78]; 35: [79]; 36: [371]; 37: [372, 379, 380, 381, 383, 386, 387]";

        #endregion
        #region 属性

        /// <summary>
        /// Stays null until the first read of ProvinceItems. After that it holds the single shared
        /// list that every lookup scans.
        /// </summary>
        private static List<MRegionProvinceItem> _provinceItems = null;
        /// <summary>
        /// 卧龙后台推广地域区划项列表
        /// </summary>
        public static List<MRegionProvinceItem> ProvinceItems
        {
            get
            {
                // The lock makes sure only one thread runs the build. Other threads wait and then
                // see the finished list instead of starting a second parse.
                lock (lockProvince)
                {
                    if (_provinceItems == null)
                    {
                        IniProvinceItems();
                    }
                    return _provinceItems;
                }
            }
        }

        #endregion
        #region 方法

        /// <summary>
        /// 初始化卧龙后台推广地域集合
        /// </summary>
        private static void IniProvinceItems()
        {
            // Any parse failure is logged by the catch below and is not passed to the caller. One
            // example is a repeated code in CityData, which makes Dictionary.Add throw.
            try
            {
                //初始化省份集合
                _provinceItems = new List<MRegionProvinceItem>();

                // Each comma-separated entry must have the form code:name. An entry without a
                // colon makes vArray[1] throw.
                string[] vProvince = ProvinceData.Split(',');
                foreach (string s in vProvince)
                {
                    string[] vArray = s.Split(':');
                    MRegionProvinceItem p = new MRegionProvinceItem();
                    p.ProvinceItem = new MRegionCodeItem { areacode = vArray[0].Trim(), areaname = vArray[1].Trim() };
                    // Starts empty; the CityMap pass below fills it. A province that has no
                    // CityMap entry keeps an empty city list.
                    p.CityItems = new List<MRegionCodeItem>();
                    _provinceItems.Add(p);
                }

                //将城市集合转化为字典集，再按省份关联城市
                Dictionary<string, MRegionCodeItem> hashCityCode = new Dictionary<string, MRegionCodeItem>();
                {
                    string[] vCity = CityData.Split(',');
                    foreach (string s in vCity)
                    {
                        string[] vArray = s.Split(':');
                        var item = new MRegionCodeItem { areacode = vArray[0].Trim(), areaname = vArray[1].Trim() };

                        // Keyed by the trimmed code so that CityMap codes can be matched exactly.
                        // The same object is later added to a province list, so setting
                        // parentareacode here also changes that list entry.
                        hashCityCode.Add(item.areacode, item);
                    }

                    // Entries are separated by semicolons and may have leading spaces. For
                    // example, " 4: [4, 5, 11, ...]" gives province code "4" once trimmed.
                    string[] vCityMap = CityMap.Split(';');
                    foreach (string s in vCityMap)
                    {
                        string[] vArray = s.Split(':');
                        string provinceCode = vArray[0].Trim();
                        // A map entry whose province code is not in ProvinceData is skipped.
                        var pItem = _provinceItems.Find(item => item.ProvinceItem.areacode == provinceCode);
                        if (pItem != null)
                        {
                            // The brackets are removed before splitting. For example, "[6, 7, 33]"
                            // becomes "6, 7, 33", and each code is trimmed separately.
                            string cityStr = vArray[1].Trim().Trim(new char[] { '[', ']' });
                            string[] vCityCode = cityStr.Split(',');
                            foreach (string code in vCityCode)
                            {
                                string cityCode = code.Trim();
                                // Mapped codes missing from CityData are skipped. A city in
                                // CityData that no map entry lists, such as 382, is parsed but
                                // never added to any province, so no lookup can find it.
                                if (hashCityCode.ContainsKey(cityCode))
                                {
                                    //{areacode = "卧龙后台推广区域编码",areaname = "卧龙后台推广区域名字",parentareacode = "卧龙后台推广父区域编码"}
                                    hashCityCode[cityCode].parentareacode = provinceCode;
                                    // Cities keep the order they have in CityMap. The name and
                                    // code searches return the first hit, so that order decides
                                    // which city wins.
                                    pItem.CityItems.Add(hashCityCode[cityCode]);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("初始化卧龙后台推广地区集合 IniProvinceItems 失败", ex);
            }
        }

        /// <summary>
        /// 根据地区名称获取卧龙后台推广的区域编码项
        /// </summary>
        /// <param name="cityName"></param>
        /// <returns></returns>
        public static MRegionCodeItem GetItemByCityName(string cityName)
        {
            if (string.IsNullOrEmpty(cityName))
            {
                return null;
            }
            // Only a three-character name ending in 县 is shortened. For example, "屯昌县" becomes
            // "屯昌" and then matches city 53. Longer county names are left unchanged.
            if (cityName.Length == 3)
            {
                //三个字且以"县"结尾时，去掉"县"来搜索
                if (cityName.IndexOf("县") == 2)
                {
                    cityName = cityName.Substring(0, 2);
                }
            }

            // Both names go to code 372 in province 37, and the code lookup returns that city
            // item.
            if (cityName == "日本" || cityName == "其他国家（除日本外）")
            {
                //卧龙后台推广没有"日本"这个按地区单独定价的项。。但是360有，且定价还不同，所以只能通过猜的办法在此选择"其他国家"的定价
                return GetItemByCityCode("372");
            }
            MRegionCodeItem outItem;
            // An exact name wins over a partial one (鞍山 is 鞍山, not 马鞍山).
            outItem = ProvinceItems.SelectMany(p => p.CityItems).FirstOrDefault(it => it.areaname == cityName);
            if (outItem != null) return outItem;
            // Only city names are searched, never province names. So "广东" matches no city, falls
            // through to the error log, and returns null.
            foreach (var p in ProvinceItems)
            {
                var citys = p.CityItems;
                // Otherwise a substring match counts. Provinces are searched in
                // ProvinceData order, and cities in map order within each province, so the first
                // hit wins. For example, 海南 is only a province name, yet it matches the city
                // 海南藏族自治州 (193) under province 24.
                var item = citys.Find(it => it.areaname == cityName || it.areaname.Contains(cityName));
                if (item != null)
                {
                    outItem = item;
                    return outItem;
                }
            }
            // The log is reached only for a non-empty name that matched no city in either pass.
            MyLog.BiddingShenma.Print.Error("未找到卧龙后台推广地区信息 GetItemByCityName：" + cityName);
            return null;
        }


        /// <summary>
        /// 根据地区编码获取卧龙后台推广的区域编码项
        /// </summary>
        /// <param name="cityCode"></param>
        /// <returns></returns>
        public static MRegionCodeItem GetItemByCityCode(string cityCode)
        {
            if (string.IsNullOrEmpty(cityCode))
            {
                return null;
            }

            MRegionCodeItem outItem;
            // This is a linear scan in ProvinceData order. The exact-code comparison cannot match
            // two cities unless CityMap lists the same code under two provinces.
            foreach (var p in ProvinceItems)
            {
                var citys = p.CityItems;
                var item = citys.Find(it => it.areacode == cityCode);
                if (item != null)
                {
                    outItem = item;
                    // The cached object is returned, not a copy. Any change a caller makes to it
                    // is seen by all later lookups.
                    return outItem;
                }
            }
            MyLog.BiddingShenma.Print.Error("未找到卧龙后台推广地区信息 GetItemByCityCode：" + cityCode);
            return null;
        }

        /// <summary>
        /// 根据城市地区投放编码获取卧龙后台推广的区域编码项
        /// </summary>
        /// <param name="biddingRegionCode"></param>
        /// <returns></returns>
        public static MRegionCodeItem GetItemByBiddingCode(string biddingRegionCode)
        {
            if (string.IsNullOrEmpty(biddingRegionCode))
            {
                return null;
            }
            // The bidding code is first turned into text and then resolved by name. All the name
            // rules apply to the result, including the 县 trimming, the 372 fallback and substring
            // matching.
            string cityName = RegionManagerV3.GetRegionText(biddingRegionCode);
            return GetItemByCityName(cityName);
        }

        /// <summary>
        /// 根据地区编码获取对应省份
        /// </summary>
        /// <param name="provinceCode">卧龙后台推广推广地区编码</param>
        /// <returns>省份</returns>
        public static MRegionProvinceItem GetProvinceItemByCode(string provinceCode)
        {
            if (string.IsNullOrEmpty(provinceCode))
            {
                return null;
            }

            // Only the province list is compared. A city code is not accepted here unless it is
            // also a province code.
            var outItem = ProvinceItems.Find(item => item.ProvinceItem.areacode == provinceCode);
            if (outItem == null)
            {
                MyLog.BiddingShenma.Print.Error("未找到卧龙后台推广地区信息 GetItemByCityCode：" + provinceCode);
            }
            // Null when the code is not found, after the error has been logged.
            return outItem;
        }

        #endregion
        #region 锁

        /// <summary>
        /// Used only by the ProvinceItems getter, to serialize the lazy build.
        /// </summary>
        private static object lockProvince = "Pro.ProBiddingAd.Shenma.Common.ShenmaWebRegionManager.ProvinceItems";

        #endregion

        
    }
}
