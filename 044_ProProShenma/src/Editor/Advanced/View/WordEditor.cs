/*
 * Runs a find-and-replace over the selected records in the word editor when the replace-and-save
 * button is clicked. It first requires a search text, then switches on MDataType to build a
 * WordEditorHelper typed to the matching record class. Every handled case fills the helper the
 * same way: the column array picked in ComboBox_ReplaceRange, the Replace edit type, the find and
 * replace texts, a RegexOpt chosen from the case-sensitive and exact-match boxes, and a copy flag.
 * It then hands the helper to a new progress dialog wired to that type's work and completion
 * callbacks. The dialog is kept in the progressBar field, replacing any earlier one, and is sized
 * by the count of MSelectedData.
 */
using MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using System;
using System.Windows;
namespace Pro.ProShenma.Editor.Advanced.View {
	public partial class WordEditor {
		/// <summary>
		/// Only the find text is required; an empty replace text is accepted and passed on
		/// unchanged as TargetValue. The check uses IsNullOrEmpty, so a find text made only of
		/// spaces passes and reaches the helper.
		/// </summary>
		private void btnReplaceSave_Click(object sender, RoutedEventArgs e) {
			var findSource = this.txtFindSource.Text;
			// With no find text, focus returns to the find box so the user can type one, and no
			// helper or dialog is created for this click.
			if (string.IsNullOrEmpty(findSource)) {
				this.txtFindSource.Focus();
				return;
			}

			// Each case ends in return right after showing its dialog, so at most one helper and
			// one dialog are made per click, and nothing after the switch runs.
			switch (this.MDataType) {
				case DataType.手机sitelink:
					WordEditorHelper<EPhone> wordEditorPhone;
					wordEditorPhone = new WordEditorHelper<EPhone>();
					// The as cast yields null instead of throwing when the combo box has no
					// selection or its SelectedValue is not an EPhone array, so Coloums may be
					// null from here on.
					wordEditorPhone.Coloums = this.ComboBox_ReplaceRange.SelectedValue as EPhone[];
					wordEditorPhone.EditType = WordEditType.Replace;
					// The text is read from the box again rather than taken from findSource; both
					// hold the same value at this point.
					wordEditorPhone.SourceValue = this.txtFindSource.Text;
					wordEditorPhone.TargetValue = this.txtReplaceTarget.Text;
					// IsChecked is a nullable bool, so comparing with true treats an indeterminate
					// box the same as an unchecked one. The both-checked test must come first:
					// placed after either single test, that branch would catch the case and
					// RegIgnoreAtom would never be chosen. Traced: case-sensitive on with
					// exact-match off gives RegIgnoreCase, exact-match on alone gives
					// RegIgnoreNullAndCase, both off gives RegManySplit.
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorPhone.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorPhone.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorPhone.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorPhone.ROpt = RegexOpt.RegManySplit;
					}
					// The copy flag needs the box to be both visible and checked, so a box that is
					// hidden but still checked from earlier gives NeedCopy false.
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorPhone.NeedCopy = true;
					} else {
						wordEditorPhone.NeedCopy = false;
					}
					// MSelectedData.Count is passed as the third argument beside 0, so with 25
					// selected rows the dialog receives 0 and 25 there. PhoneWorkFun and
					// PhoneCompleteFun are the callbacks given for this record type, and the
					// progressBar field is overwritten on every click.
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, PhoneWorkFun, PhoneCompleteFun, 100, 0);
					// The helper is the only element of the object array given to ShowDialog;
					// since the array is typed as object, any receiver that needs the helper's
					// members has to cast it back to WordEditorHelper<EPhone>.
					this.progressBar.ShowDialog(new object[] { wordEditorPhone });
					return;
				// Same steps as the sitelink case, with EAPP as the record type and APPWorkFun
				// with APPCompleteFun as the callbacks.
				case DataType.手机app推广:
					WordEditorHelper<EAPP> wordEditorAPP;
					wordEditorAPP = new WordEditorHelper<EAPP>();
					// Null here again means the selected value was not an EAPP array or nothing
					// was selected.
					wordEditorAPP.Coloums = this.ComboBox_ReplaceRange.SelectedValue as EAPP[];
					wordEditorAPP.EditType = WordEditType.Replace;
					wordEditorAPP.SourceValue = this.txtFindSource.Text;
					wordEditorAPP.TargetValue = this.txtReplaceTarget.Text;
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorAPP.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorAPP.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorAPP.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorAPP.ROpt = RegexOpt.RegManySplit;
					}
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorAPP.NeedCopy = true;
					} else {
						wordEditorAPP.NeedCopy = false;
					}
					// Only the callback pair differs from the sitelink dialog; title, bounds and
					// the two trailing numbers are identical.
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, APPWorkFun, APPCompleteFun, 100, 0);
					this.progressBar.ShowDialog(new object[] { wordEditorAPP });
					return;
				// Same steps with ESublink records, wired to SublinkWorkFun and
				// SublinkCompleteFun.
				case DataType.手机sublink:
					WordEditorHelper<ESublink> wordEditorSublink;
					wordEditorSublink = new WordEditorHelper<ESublink>();
					wordEditorSublink.Coloums = this.ComboBox_ReplaceRange.SelectedValue as ESublink[];
					wordEditorSublink.EditType = WordEditType.Replace;
					wordEditorSublink.SourceValue = this.txtFindSource.Text;
					wordEditorSublink.TargetValue = this.txtReplaceTarget.Text;
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorSublink.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorSublink.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorSublink.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorSublink.ROpt = RegexOpt.RegManySplit;
					}
					// As in every case, a checked but hidden copy box leaves NeedCopy false.
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorSublink.NeedCopy = true;
					} else {
						wordEditorSublink.NeedCopy = false;
					}
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, SublinkWorkFun, SublinkCompleteFun, 100, 0);
					this.progressBar.ShowDialog(new object[] { wordEditorSublink });
					return;
				// Same steps with EAdvancedCss records, wired to AdvancedCssWorkFun and
				// AdvancedCssCompleteFun.
				case DataType.手机切片宝CSS:
					WordEditorHelper<EAdvancedCss> wordEditorAdvancedCss;
					wordEditorAdvancedCss = new WordEditorHelper<EAdvancedCss>();
					wordEditorAdvancedCss.Coloums = this.ComboBox_ReplaceRange.SelectedValue as EAdvancedCss[];
					wordEditorAdvancedCss.EditType = WordEditType.Replace;
					wordEditorAdvancedCss.SourceValue = this.txtFindSource.Text;
					wordEditorAdvancedCss.TargetValue = this.txtReplaceTarget.Text;
					// Same option order as above; the combined test stays first so both boxes
					// checked select RegIgnoreAtom.
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorAdvancedCss.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorAdvancedCss.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorAdvancedCss.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorAdvancedCss.ROpt = RegexOpt.RegManySplit;
					}
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorAdvancedCss.NeedCopy = true;
					} else {
						wordEditorAdvancedCss.NeedCopy = false;
					}
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, AdvancedCssWorkFun, AdvancedCssCompleteFun, 100, 0);
					this.progressBar.ShowDialog(new object[] { wordEditorAdvancedCss });
					return;
				// Same steps with EAdvancedAPP records, wired to AdvancedAPPWorkFun and
				// AdvancedAPPCompleteFun.
				case DataType.手机切片宝APP:
					WordEditorHelper<EAdvancedAPP> wordEditorAdvancedAPP;
					wordEditorAdvancedAPP = new WordEditorHelper<EAdvancedAPP>();
					// The cast target must match this case's record type; an array of another
					// record type in the combo box would come through as null.
					wordEditorAdvancedAPP.Coloums = this.ComboBox_ReplaceRange.SelectedValue as EAdvancedAPP[];
					wordEditorAdvancedAPP.EditType = WordEditType.Replace;
					wordEditorAdvancedAPP.SourceValue = this.txtFindSource.Text;
					wordEditorAdvancedAPP.TargetValue = this.txtReplaceTarget.Text;
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorAdvancedAPP.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorAdvancedAPP.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorAdvancedAPP.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorAdvancedAPP.ROpt = RegexOpt.RegManySplit;
					}
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorAdvancedAPP.NeedCopy = true;
					} else {
						wordEditorAdvancedAPP.NeedCopy = false;
					}
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, AdvancedAPPWorkFun, AdvancedAPPCompleteFun, 100, 0);
					this.progressBar.ShowDialog(new object[] { wordEditorAdvancedAPP });
					return;
				// Same steps with EAdvancedGolden records, wired to AdvancedGoldenWorkFun and
				// AdvancedGoldenCompleteFun.
				case DataType.手机切片宝GoldenSublink:
					WordEditorHelper<EAdvancedGolden> wordEditorAdvancedGolden;
					wordEditorAdvancedGolden = new WordEditorHelper<EAdvancedGolden>();
					wordEditorAdvancedGolden.Coloums = this.ComboBox_ReplaceRange.SelectedValue as EAdvancedGolden[];
					wordEditorAdvancedGolden.EditType = WordEditType.Replace;
					wordEditorAdvancedGolden.SourceValue = this.txtFindSource.Text;
					wordEditorAdvancedGolden.TargetValue = this.txtReplaceTarget.Text;
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorAdvancedGolden.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorAdvancedGolden.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorAdvancedGolden.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorAdvancedGolden.ROpt = RegexOpt.RegManySplit;
					}
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorAdvancedGolden.NeedCopy = true;
					} else {
						wordEditorAdvancedGolden.NeedCopy = false;
					}
					// The dialog bound is the total count of MSelectedData whatever columns were
					// picked, so with 3 columns over 25 rows the bound is still 25.
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, AdvancedGoldenWorkFun, AdvancedGoldenCompleteFun, 100, 0);
					this.progressBar.ShowDialog(new object[] { wordEditorAdvancedGolden });
					return;
				// Same steps with EAdvancedImgLink records, wired to AdvancedImgLinkWorkFun and
				// AdvancedImgLinkCompleteFun.
				case DataType.手机切片宝图片sitelink:
					WordEditorHelper<EAdvancedImgLink> wordEditorAdvancedImgLink;
					wordEditorAdvancedImgLink = new WordEditorHelper<EAdvancedImgLink>();
					wordEditorAdvancedImgLink.Coloums = this.ComboBox_ReplaceRange.SelectedValue as EAdvancedImgLink[];
					wordEditorAdvancedImgLink.EditType = WordEditType.Replace;
					wordEditorAdvancedImgLink.SourceValue = this.txtFindSource.Text;
					wordEditorAdvancedImgLink.TargetValue = this.txtReplaceTarget.Text;
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorAdvancedImgLink.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorAdvancedImgLink.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorAdvancedImgLink.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorAdvancedImgLink.ROpt = RegexOpt.RegManySplit;
					}
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorAdvancedImgLink.NeedCopy = true;
					} else {
						wordEditorAdvancedImgLink.NeedCopy = false;
					}
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, AdvancedImgLinkWorkFun, AdvancedImgLinkCompleteFun, 100, 0);
					// The helper for this case is typed WordEditorHelper<EAdvancedImgLink>, which
					// is what a receiver must cast the single array element to.
					this.progressBar.ShowDialog(new object[] { wordEditorAdvancedImgLink });
					return;
				// Same steps with EIdea records, wired to IdeaWorkFun and IdeaCompleteFun.
				case DataType.想法:
					WordEditorHelper<EIdea> wordEditorIdea;
					wordEditorIdea = new WordEditorHelper<EIdea>();
					wordEditorIdea.Coloums = this.ComboBox_ReplaceRange.SelectedValue as EIdea[];
					wordEditorIdea.EditType = WordEditType.Replace;
					wordEditorIdea.SourceValue = this.txtFindSource.Text;
					// An empty replace box gives an empty TargetValue here as in every case, since
					// only the find text is checked.
					wordEditorIdea.TargetValue = this.txtReplaceTarget.Text;
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorIdea.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorIdea.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorIdea.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorIdea.ROpt = RegexOpt.RegManySplit;
					}
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorIdea.NeedCopy = true;
					} else {
						wordEditorIdea.NeedCopy = false;
					}
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, IdeaWorkFun, IdeaCompleteFun, 100, 0);
					this.progressBar.ShowDialog(new object[] { wordEditorIdea });
					return;
				// Same steps with EKeyWord records, wired to KeyWordWorkFun and
				// KeyWordCompleteFun.
				case DataType.关键词:
					WordEditorHelper<EKeyWord> wordEditorKeyWord;
					wordEditorKeyWord = new WordEditorHelper<EKeyWord>();
					wordEditorKeyWord.Coloums = this.ComboBox_ReplaceRange.SelectedValue as EKeyWord[];
					wordEditorKeyWord.EditType = WordEditType.Replace;
					wordEditorKeyWord.SourceValue = this.txtFindSource.Text;
					wordEditorKeyWord.TargetValue = this.txtReplaceTarget.Text;
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorKeyWord.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorKeyWord.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorKeyWord.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorKeyWord.ROpt = RegexOpt.RegManySplit;
					}
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorKeyWord.NeedCopy = true;
					} else {
						wordEditorKeyWord.NeedCopy = false;
					}
					// The progress bar from any earlier click is replaced by this new one.
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, KeyWordWorkFun, KeyWordCompleteFun, 100, 0);
					this.progressBar.ShowDialog(new object[] { wordEditorKeyWord });
					return;
				// Same steps with EGroup records, wired to GroupWorkFun and GroupCompleteFun.
				case DataType.推广组:
					WordEditorHelper<EGroup> wordEditorGroup;
					wordEditorGroup = new WordEditorHelper<EGroup>();
					wordEditorGroup.Coloums = this.ComboBox_ReplaceRange.SelectedValue as EGroup[];
					wordEditorGroup.EditType = WordEditType.Replace;
					wordEditorGroup.SourceValue = this.txtFindSource.Text;
					wordEditorGroup.TargetValue = this.txtReplaceTarget.Text;
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorGroup.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorGroup.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorGroup.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorGroup.ROpt = RegexOpt.RegManySplit;
					}
					// Visibility is checked before IsChecked, so the box's checked state only
					// matters while it is shown.
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorGroup.NeedCopy = true;
					} else {
						wordEditorGroup.NeedCopy = false;
					}
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, GroupWorkFun, GroupCompleteFun, 100, 0);
					this.progressBar.ShowDialog(new object[] { wordEditorGroup });
					return;
				// Same steps with EPlan records, wired to PlanWorkFun and PlanCompleteFun; this is
				// the last of the ten handled types.
				case DataType.推广计划:
					WordEditorHelper<EPlan> wordEditorPlan;
					wordEditorPlan = new WordEditorHelper<EPlan>();
					wordEditorPlan.Coloums = this.ComboBox_ReplaceRange.SelectedValue as EPlan[];
					wordEditorPlan.EditType = WordEditType.Replace;
					wordEditorPlan.SourceValue = this.txtFindSource.Text;
					wordEditorPlan.TargetValue = this.txtReplaceTarget.Text;
					if (this.chkCaseSensitive.IsChecked == true && this.chkExactMatch.IsChecked == true) {
						wordEditorPlan.ROpt = RegexOpt.RegIgnoreAtom;
					} else if (this.chkCaseSensitive.IsChecked == true) {
						wordEditorPlan.ROpt = RegexOpt.RegIgnoreCase;
					} else if (this.chkExactMatch.IsChecked == true) {
						wordEditorPlan.ROpt = RegexOpt.RegIgnoreNullAndCase;
					} else {
						wordEditorPlan.ROpt = RegexOpt.RegManySplit;
					}
					if (this.chkCopyForReplace.Visibility == System.Windows.Visibility.Visible && this.chkCopyForReplace.IsChecked == true) {
						wordEditorPlan.NeedCopy = true;
					} else {
						wordEditorPlan.NeedCopy = false;
					}
					// As in the other cases, PlanWorkFun and PlanCompleteFun must belong to this
					// class and fit the callback parameters of MyProgressBar, since they are
					// passed as method groups.
					this.progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("文字编辑", 0, MSelectedData.Count, PlanWorkFun, PlanCompleteFun, 100, 0);
					this.progressBar.ShowDialog(new object[] { wordEditorPlan });
					return;
				// Any DataType not listed above ends the click with no helper and no dialog, even
				// though a find text was entered, and nothing tells the user.
				default:
					return;
			}
		}
	}
}
