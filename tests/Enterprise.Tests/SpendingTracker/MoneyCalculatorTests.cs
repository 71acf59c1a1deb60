using SpendingTracker.Utilities;
using Xunit;

namespace Enterprise.Tests.SpendingTracker
{
    /// <summary>
    /// The calculator keypad's expressions (the amount field of a transaction).
    /// </summary>
    public class MoneyCalculatorTests
    {
        [Fact]
        public void KeypadExpressionIsEvaluatedToCents()
        {
            Assert.Equal("18", MoneyCalculator.Instance.evaluateExpression("12+3×2"));
            Assert.Equal("2.5", MoneyCalculator.Instance.evaluateExpression("10÷4"));
            Assert.Equal("7.25", MoneyCalculator.Instance.evaluateExpression("−2,75+10"));
            Assert.Equal("0.33", MoneyCalculator.Instance.evaluateExpression("1÷3"));
        }

        [Fact]
        public void MalformedExpressionGivesNoResult()
        {
            Assert.Null(MoneyCalculator.Instance.evaluateExpression("5++2"));
            Assert.Null(MoneyCalculator.Instance.evaluateExpression("1.2.3"));
            Assert.Null(MoneyCalculator.Instance.evaluateExpression("8÷0"));
            Assert.Null(MoneyCalculator.Instance.evaluateExpression("×4"));
        }
    }
}
