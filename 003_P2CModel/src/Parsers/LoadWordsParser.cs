/*
 * Turns a free-text word list into a boolean expression by scanning it one character at a time.
 * Whitespace ends a word, a leading '+' or '-' marks the next word as And or Not, and other words
 * default to Or. A quote hands control to ReadQuoted, so spaces inside quotes stay in the word.
 * Each finished word goes with its operator to BooleanExpressionBuilder, which produces the result
 * string.
 */
using System;
using System.Text;

namespace P2CModel.Parsers
{
    public class LoadWordsParser
    {
        /// <summary>
        /// Parse does not reset these fields, so the builder contents and the current operator
        /// carry over to a later call on the same instance.
        /// </summary>
        BooleanExpressionBuilder booleanExpressionBuilder = new BooleanExpressionBuilder();
        StringBuilder            curWord = new StringBuilder();
        OperatorType             curOperatorType = OperatorType.Or;

        void FlushCurWord()
        {
            // do add for not empty world
            if (curWord.Length > 0)
            {
                booleanExpressionBuilder.AddWordToBuilder(curOperatorType, curWord);
            }
        }

        const char Quote        = '"';
        const char Plus         = '+';
        const char Minus        = '-';
        const char Space        = ' ';
        const char CarriageReturn = '\r';
        const char Newline      = '\n';

        /// <summary>
        /// A sign sets the operator only when no word is in progress; inside a word it is kept as
        /// text, so "a-b" stays one word and the operator is unchanged.
        /// </summary>
        OperatorType ProcessSign(OperatorType processingType, char character)
        {
            if (curWord.Length > 0)
            {
                // sign inside a word is part of the word
                curWord.Append(character);
                return curOperatorType;
            }
            return processingType;
        }

        /// <summary>
        /// Called after the opening quote has been appended to the word. inQuote turns true at the
        /// closing quote, and the first space or newline after it flushes the word and returns that
        /// space's index, which Parse's loop then steps past. Spaces before the closing quote are
        /// appended like any other character. Example: with input "a b" c, the word "a b", quotes
        /// included, is flushed at the space before c.
        /// </summary>
        int ReadQuoted(string inputExpression, int beginPos, out OperatorType newOperatorType)
        {
            bool inQuote        = false;
            bool lastZeroTerm   = false;
            for (int i = beginPos; i < inputExpression.Length; i++)
            {
                char curChar = inputExpression[i];
                switch(curChar)
                {
                    case CarriageReturn:
                        continue; // should not get \r

                    case Quote:
                        inQuote = !inQuote;
                        break;

                    case Newline:
                    case Space:
                        lastZeroTerm = true;
                        break;
                }
                if (inQuote)
                {
                    if (lastZeroTerm)
                    {
                        FlushCurWord();
                        newOperatorType = OperatorType.Or;
                        return i; // stop reading and return pos after quoted substring
                    }
                }
                // add char to word
                curWord.Append(curChar);
                if (lastZeroTerm)
                {
                    lastZeroTerm = false;
                }
            }
            // eos
            newOperatorType = curOperatorType;
            // The input ended with no space after the quoted text, so the word stays open for
            // Parse's final flush.
            return inputExpression.Length;
        }

        public string Parse(string inputExpression)
        {
            if (inputExpression == null)
            {
                throw new NullReferenceException("Input expression for Load Words Parser is null");
            }

            for (int i = 0; i < inputExpression.Length; i++)
            {
                char curCharacter = inputExpression[i];
                // The new operator is applied only after the switch, so a flush inside the switch
                // still uses the operator of the word being closed.
                OperatorType processingType = curOperatorType;
                switch (curCharacter)
                {
                    case Newline:
                    case Space:
                        // Once a non-empty word ends, the next word falls back to Or. Example: "+a
                        // b" flushes a with And, then b with Or.
                        if (curWord.Length > 0)
                        {
                            processingType = OperatorType.Or;
                        }
                        FlushCurWord();
                        break;

                    case Plus:
                        processingType = ProcessSign(OperatorType.And, curCharacter);
                        break;

                    case Minus:
                        processingType = ProcessSign(OperatorType.Not, curCharacter);
                        break;

                    case Quote:
                        curWord.Append(curCharacter);
                        // i is set to where ReadQuoted stopped, and the loop's increment then
                        // moves past that position.
                        i = ReadQuoted(inputExpression, ++i, out processingType);
                        break;
                    case CarriageReturn:
                        break;// simple skip
                    default:
                        curWord.Append(curCharacter);
                        break;
                }
                if (curOperatorType != processingType)
                {
                    curOperatorType = processingType;
                }
            }

            // Flushes a word that runs to the end of the input.
            FlushCurWord();
            return booleanExpressionBuilder.GetExpression();
        }
    }
}
