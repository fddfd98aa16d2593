/*
 * Lists six match modes numbered one to six with no zero member, so default(Pattern) equals none
 * of them.
 */
namespace Pro.ProKeywordSearch.ViewModel
{
    public enum Pattern
    {
        广泛匹配 = 1,
        精确匹配 = 2,
        短语_精确包含 = 3,
        短语_同义包含 = 4,
        短语_核心包含 = 5,
        短语 = 6
    }
}
