/*
 * Holds root words and runs searches over them, with or without an IKRFilter, through the FService
 * file service or the NFService IKRService, exposing Begin, End, OnLine and Running to callers.
 */
using System.Collections.Generic;
using Pro.ProKeywordSearch.Service;

namespace Pro.ProKeywordSearch.KRWindow
{
    public interface IRootWords
    {
        /// <summary>
        /// Because this is a HashSet, adding a word that is already present leaves the set
        /// unchanged.
        /// </summary>
        HashSet<string> RootWords{get;}
        IFileKRService FService { get; set; }
        IKRService NFService { get; set; }
        void AddRootWords(string[] words);
        IList<ResultView> Search();
        IList<ResultView> Search(IKRFilter filter);
        void Begin();
        void End();
        bool OnLine { get; set; }
        bool Running { get; set; }
    }
}
