using System;
using System.Globalization;

namespace SpendingTracker.Utilities
{
    /// <summary>
    /// Evaluates the calculator keypad's expressions: numbers joined by + − × ÷ (× and ÷ bind first),
    /// with '.' or ',' as decimal separator and an optional leading −. Returns the amount rounded to
    /// cents, or null when the expression is malformed.
    /// </summary>
    public sealed class MoneyCalculator
    {
        static readonly Lazy<MoneyCalculator> instance = new Lazy<MoneyCalculator>(() => new MoneyCalculator());

        public static MoneyCalculator Instance
        {
            get { return instance.Value; }
        }

        private MoneyCalculator()
        {
        }

        string expression;
        int position;

        public string evaluateExpression(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            lock (this)
            {
                expression = text.Replace(" ", "").Replace('-', '−').Replace('*', '×').Replace('/', '÷');
                position = 0;
                try
                {
                    decimal result = parseSum();
                    if (position != expression.Length)
                    {
                        return null;
                    }
                    return Math.Round(result, 2, MidpointRounding.AwayFromZero).ToString("0.##", CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    return null;
                }
                catch (DivideByZeroException)
                {
                    return null;
                }
                catch (OverflowException)
                {
                    return null;
                }
            }
        }

        decimal parseSum()
        {
            decimal value = parseProduct();
            while (position < expression.Length && (expression[position] == '+' || expression[position] == '−'))
            {
                char op = expression[position++];
                decimal right = parseProduct();
                value = op == '+' ? value + right : value - right;
            }
            return value;
        }

        decimal parseProduct()
        {
            decimal value = parseNumber();
            while (position < expression.Length && (expression[position] == '×' || expression[position] == '÷'))
            {
                char op = expression[position++];
                decimal right = parseNumber();
                value = op == '×' ? value * right : value / right;
            }
            return value;
        }

        decimal parseNumber()
        {
            bool negative = false;
            if (position < expression.Length && expression[position] == '−')
            {
                negative = true;
                position++;
            }
            int start = position;
            bool separator = false;
            while (position < expression.Length && (char.IsDigit(expression[position]) || expression[position] == '.' || expression[position] == ','))
            {
                if (!char.IsDigit(expression[position]))
                {
                    if (separator)
                    {
                        throw new FormatException();
                    }
                    separator = true;
                }
                position++;
            }
            string number = expression.Substring(start, position - start).Replace(',', '.');
            if (number.Length == 0 || number == ".")
            {
                throw new FormatException();
            }
            decimal value = decimal.Parse(number, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            return negative ? -value : value;
        }
    }
}
