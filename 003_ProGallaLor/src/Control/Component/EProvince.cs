/*
 * Enumerates 34 named values after Null = 0, numbered implicitly 1 to 34 in declaration order, so
 * default(EProvince) is Null and inserting or reordering a member changes the integer of every
 * later one.
 */
namespace Pro.GallaLor.Control.Component
{
    public enum EProvince
    {
        Null = 0,
        HaiNan,
        GuangDong,
        YunNan ,
        GuangXi ,
        TaiWan ,
        Fujian ,
        GuiZhou ,
        HuNan ,
        JiangXi ,
        SiChuan ,
        XiZang ,
        ZheJiang ,
        ChongQing ,
        HuBei ,
        AnHui ,
        JiangSu ,
        HeHan ,
        ShanXi ,
        QingHai ,
        ShaXi ,
        ShaDong ,
        NingXia ,
        HeBei ,
        XinJiang ,
        NeiMeng ,
        TianJing ,
        LiaoNing ,
        Jilin ,
        HeiLongJiang ,
        GanSu ,
        BeiJing ,
        AoMen ,
        XiangGang ,
        ShangHai 
    }
}
