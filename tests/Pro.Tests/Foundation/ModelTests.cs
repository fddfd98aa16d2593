using System.Collections.Generic;
using Pro.Error;
using Pro.Model.TreeModels;
using Xunit;

namespace Pro.Tests.Foundation
{
    public class ModelTests
    {
        [Fact]
        public void TreeNodeLoadsChildrenAndSetsFlagsUnderEitherName()
        {
            var node = new TreeBaseModel(null);
            var marked = new List<TreeBaseModel>();
            node.LoadChildrenFun = p => new List<TreeBaseModel> { new TreeBaseModel(p) };
            node.SetFlagFun = marked.Add;

            List<TreeBaseModel> children = node.LoadChildren(node);
            children.ForEach(c => node.SetFlag(c));
            Assert.Same(node, children[0].Parent);
            Assert.Equal(children, marked);
        }

        [Fact]
        public void OnlyACodeAboveZeroIsAnError()
        {
            Assert.False(ResManager.GetValidationResult().IsError);
            ValidResult result = ResManager.GetValidationResult(8904);
            Assert.True(result.IsError);
            Assert.Equal(8904, result.ErrorCode);
        }
    }
}
