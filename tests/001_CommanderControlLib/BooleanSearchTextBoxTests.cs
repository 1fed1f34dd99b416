using CommanderControlLib.Controls;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class BooleanSearchTextBoxTests
    {
        public BooleanSearchTextBoxTests() { StartedModel.Get(); }

        // The tooltip wraps the explanation at Width / 7 characters a row.
        [Fact]
        public void EveryRowOfTheExplanationTooltipHoldsAFullRow()
        {
            Assert.Equal("abc<br>def<br>gh", BooleanSearchTextBox.FixedSize("abcdefgh", 3));
        }
    }
}
