/*
 * Builds the text of a boolean expression by collecting words in three groups, one each for AND,
 * NOT and OR, with each group in its own StringBuilder. AddWordToBuilder adds a word to its
 * group's text and clears the caller's builder. GetExpression puts brackets around any group that
 * holds more than one word while another group is non-empty. It then joins the groups in the order
 * AND, NOT, OR, with " AND " between them. GetExpression changes the stored builders, so calling
 * it twice adds brackets again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace P2CModel.Parsers
{
    public class BooleanExpressionBuilder
    {
        private Dictionary<OperatorType, StringBuilder> buildersMap = new Dictionary<OperatorType, StringBuilder>();
        private Dictionary<OperatorType, string> prefixNamesMap = new Dictionary<OperatorType, string>();
        private Dictionary<OperatorType, string> postfixNamesMap = new Dictionary<OperatorType, string>();
        public BooleanExpressionBuilder()
        {
            AddOperator(OperatorType.And, "", " AND ");
            // The NOT group puts "NOT " before its first word and " AND NOT " before each later
            // word, so every word is negated, for example "NOT c AND NOT e".
            AddOperator(OperatorType.Not, "NOT ", " AND NOT ");
            AddOperator(OperatorType.Or, "", " OR ");
        }

        private void AddOperator(OperatorType type, string prefixName, string postfixName)
        {
            buildersMap.Add(type, new StringBuilder());
            prefixNamesMap.Add(type, prefixName);
            postfixNamesMap.Add(type, postfixName);
        }

        private bool BuilderHasMoreThanOneWord(OperatorType builderKey)
        {
            string builder = buildersMap[builderKey].ToString();
            // Decides that a group has several words by finding its separator in the text, so a
            // single word that contains " AND " also counts as several.
            return !(builder.IndexOf(postfixNamesMap[builderKey]) == -1);
        }

        private bool BuilderIsNotEmpty(OperatorType builderKey)
        {
            return buildersMap[builderKey].Length > 0;
        }

        private bool NecessaryToAddBracketsTo(OperatorType verifiableType, OperatorType otherType1, OperatorType otherType2)
        {
            return BuilderIsNotEmpty(verifiableType) && BuilderHasMoreThanOneWord(verifiableType)
                && (BuilderIsNotEmpty(otherType1) || BuilderIsNotEmpty(otherType2));
        }

        private void AttachBrackets(OperatorType type)
        {
            StringBuilder builder = null;
            if (buildersMap.TryGetValue(type, out builder))
            {
                builder.Insert(0, '(');
                builder.Append(')');
            }
        }

        private string GetFirstJoin()
        {
            if (BuilderIsNotEmpty(OperatorType.And))
            {
                if (BuilderIsNotEmpty(OperatorType.Not) || BuilderIsNotEmpty(OperatorType.Or))
                {
                    return postfixNamesMap[OperatorType.And];
                }
            }
            return "";
        }
        private string GetSecondJoin()
        {
            // The second join is needed only when both NOT and OR have text. If NOT is empty, the
            // first join alone links AND to OR.
            if (BuilderIsNotEmpty(OperatorType.Not) && BuilderIsNotEmpty(OperatorType.Or))
            {
                return postfixNamesMap[OperatorType.And];
            }
            return "";
        }

        private void AddBrackets(OperatorType verifiableType, OperatorType otherType1, OperatorType otherType2)
        {
            if (NecessaryToAddBracketsTo(verifiableType, otherType1, otherType2))
            {
                AttachBrackets(verifiableType);
            }
        }

        public void AddWordToBuilder(OperatorType type, StringBuilder word)
        {
            if (word == null) throw new NullReferenceException("Input word is null");

            StringBuilder builder = null;
            // An operator with no group leaves the builders unchanged, but the word is still
            // cleared below.
            if (buildersMap.TryGetValue(type, out builder))
            {
                if (builder.Length > 0)
                {
                    builder.Append(postfixNamesMap[type] + word);
                }
                else
                {
                    builder.Append(prefixNamesMap[type] + word);
                }
            }
            // Clears the caller's builder so it can be reused for the next word.
            word.Remove(0, word.Length);
        }

        public string GetExpression()
        {
            AddBrackets(OperatorType.And, OperatorType.Not, OperatorType.Or);
            AddBrackets(OperatorType.Not, OperatorType.And, OperatorType.Or);
            AddBrackets(OperatorType.Or, OperatorType.And, OperatorType.Not);
            // For example, take a and b under And, c under Not, and d under Or. The And group
            // becomes "a AND b" and is bracketed. Both joins give " AND ". The result is "(a AND
            // b) AND NOT c AND d".
            return buildersMap[OperatorType.And] + GetFirstJoin() + buildersMap[OperatorType.Not] + GetSecondJoin() + buildersMap[OperatorType.Or];
        }
    }
}
