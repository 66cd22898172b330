/*
 * Converts between integers and Roman numerals. TryParse reads a numeral using a stack of symbol
 * values, and ToString writes Value starting from the largest symbol. Both use the same pair of
 * parallel arrays, ascending values with their symbols, which the static constructor also turns
 * into a symbol-to-value map. ToString needs Value in MinValue..MaxValue, so the default Value of
 * 0 makes it throw.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Genesis.Calc
{
    public struct RomanNumeral
    {
        public const int MaxValue = 3999;
        public const int MinValue = 1;

        public int Value;

        static Dictionary<char, int> CharValueMap;
        static int[] AllValues;
        static char[] AllChars;
        /// <summary>
        /// AllValues and AllChars must stay index-aligned and ascending. ToString relies on even
        /// indices holding powers of ten and odd indices holding the fives between them.
        /// </summary>
        static RomanNumeral()
        {
            AllValues = new int[] { 1, 5, 10, 50, 100, 500, 1000 };
            AllChars = new char[] { 'I', 'V', 'X', 'L', 'C', 'D', 'M' };

            CharValueMap = new Dictionary<char, int>();
            for (int i = 0; i < AllValues.Length; i++)
            {
                CharValueMap[AllChars[i]] = AllValues[i];
            }
        }

        /// <summary>
        /// Pushes each symbol's value, or replaces the top of the stack with a subtractive pair's
        /// difference, then sums the stack. Example MCMXC: push 1000, push 100, M turns 100 into
        /// 900, push 10, C turns 10 into 90, sum 1990. An empty string sums to 0 and returns false,
        /// a null string throws on s.Length, and no upper limit is checked.
        /// </summary>
        public static bool TryParse(string s, out RomanNumeral result)
        {
            result.Value = 0;
            Stack<int> vals = new Stack<int>(5);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (CharValueMap.ContainsKey(c))
                {
                    int val = CharValueMap[c];
                    if (vals.Count > 0)
                    {
                        int lastVal = vals.Peek();
                        if (lastVal < val)
                        {
                            // Only subtracts a single symbol from a value at most ten times
                            // larger: IX works, IC fails, and so does a pair followed by a larger
                            // symbol, as in IXX.
                            if (lastVal < val / 10 || !CharValueMap.ContainsValue(lastVal))
                            {
                                //illegal pattern such as: IM, IXX etc.
                                return false;
                            }
                            vals.Pop();
                            if (vals.Count > 0 && vals.Peek() <= lastVal)
                            {
                                //illegal pattern such as: IIX, or ICMD
                                return false;
                            }
                            vals.Push(val - lastVal);
                        }
                        else
                        {
                            vals.Push(val);
                        }
                    }
                    else
                    {
                        vals.Push(val);
                    }
                }
                else
                {
                    //Illegal character g,h,f,j...
                    return false;
                }
            }
            while (vals.Count > 0)
            {
                result.Value += vals.Pop();
            }
            return result.Value > 0;
        }

        public override string ToString()
        {
            if (this.Value > MaxValue || this.Value < MinValue)
            {
                throw new InvalidOperationException("Cannot convert roman numeral into a string because its value is invalid");
            }

            int val = this.Value;
            StringBuilder builder = new StringBuilder(8);

            for (int i = AllValues.Length - 1; i >= 0; i--)
            {
                int currVal = AllValues[i];
                int count = val / currVal;
                // A count of 4 arises only at I, X and C, so i + 1 is the five of the same order.
                if (count == 4)
                {
                    //Special cases: IV, XL, CD
                    builder.Append(AllChars[i]);
                    builder.Append(AllChars[i + 1]);
                }
                else if (count >= 1 && count <= 3)
                {
                    builder.Append(AllChars[i], count);
                }
                val -= (count * currVal);
                if (val > 0 && (i & 1) == 0 && (val / (currVal / 10)) == 9)
                {
                    //Special cases: IX, XC, CM
                    builder.Append(AllChars[i - 2]);
                    builder.Append(AllChars[i]);
                    val -= (9 * (currVal / 10));
                }
                if (val == 0)
                {
                    break;
                }
            }

            return builder.ToString();
        }
    }
}
