using Pro.Common.Components.Reversibility;
using Xunit;

namespace Pro.Tests.Common
{
    public class UndoStackTests
    {
        public class Target
        {
            public int Value { get; set; }
        }

        [Fact]
        public void UndoAndRedoSetTheCommittedProperty()
        {
            var stack = new UndoStack();
            var target = new Target { Value = 2 };
            stack.Commit(new UndoAction(), target, nameof(Target.Value), 1, 2);

            Assert.True(stack.Undo());
            Assert.Equal(1, target.Value);
            Assert.True(stack.Redo());
            Assert.Equal(2, target.Value);
        }

        [Fact]
        public void EditsWithTheSameTagMergeIntoOneUndo()
        {
            var stack = new UndoStack();
            var target = new Target { Value = 2 };
            stack.Commit("move".ToAction(), target, nameof(Target.Value), 0, 1);
            stack.Commit("move".ToAction(), target, nameof(Target.Value), 1, 2);

            Assert.True(stack.Undo());
            Assert.Equal(0, target.Value);
            Assert.False(stack.CanUndo);
        }
    }
}
