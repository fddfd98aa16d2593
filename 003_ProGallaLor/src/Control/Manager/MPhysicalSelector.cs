using Pro.GallaLor.MyEnum;
using System.Collections.Generic;

namespace Pro.GallaLor.Control.Manager
{
    /// <summary>
    /// 检查项选择器
    /// </summary>
    public class MPhysicalSelector
    {
        PhysicalSelector _Editor;

        /// <summary>
        /// 获取选择器
        /// </summary>
        /// <returns></returns>
        public PhysicalSelector GetEditor()
        {
            // Each call makes a new editor and replaces the earlier one; GetList and SetList then
            // act only on this latest editor.
            _Editor = new PhysicalSelector();
            return _Editor;
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public List<PhysicalType> GetList()
        {
            // GetEditor must have been called first, or _Editor is null here.
            return _Editor.GetList();
        }
        /// <summary>
        /// 设置列表
        /// </summary>
        /// <param name="list"></param>
        public void SetList(List<PhysicalType> list)
        {
            _Editor.SetList(list);
        }
    }
}
