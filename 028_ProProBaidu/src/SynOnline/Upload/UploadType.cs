/*
 * Numbers upload operations from 0 to 18. UpdateAccount stands alone, then Add, Update and Delete
 * follow for plans, groups, keywords, ideas, sublinks and mobile sublinks, three consecutive
 * values each.
 */
namespace Pro.ProBaidu.SynOnline.Upload
{
    public enum UploadType
    {
        UpdateAccount = 0,

        AddPlan = 1,

        UpdatePlan = 2,

        DeletePlan = 3,

        AddGroup = 4,

        UpdateGroup = 5,

        DeleteGroup = 6,

        AddKeyword = 7,

        UpdateKeyword = 8,

        DeleteKeyword = 9,

        AddIdea = 10,

        UpdateIdea = 11,

        DeleteIdea = 12,

        AddSublink = 13, 

        UpdateSublink = 14, 

        DeleteSublink = 15,

        AddMobileSublink = 16, 

        UpdateMobileSublink = 17, 

        DeleteMobileSublink = 18
    }
}
