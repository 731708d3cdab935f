/*
 * Adds the userQuestions table to XML import and a resetSecurityQuestions flag to users.
 * EntityFromXml sends userQuestions to its own parser and passes every other table name to the
 * inherited dispatch.
 */
using System.Xml.XPath;
using ExportImportTool.Data._3_0_33;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_1_6
{
    internal class XmlDataReader : _3_0_33.XmlDataReader
    {
        #region XmlDataReader Members

        protected override Entity EntityFromXml(string tableName, XPathNavigator xPathNavigator)
        {
            switch (tableName)
            {
                case "userQuestions":
                    return UserQuestionsTableFromXml(xPathNavigator);
                default:
                    return base.EntityFromXml(tableName, xPathNavigator);
            }
        }

        protected virtual UserQuestions UserQuestionsTableFromXml(XPathNavigator xPathNavigator)
        {
            UserQuestions userQuestions = new UserQuestions();

            // The navigator starts on the userQuestions element, and its first attribute holds the
            // user id. MoveToParent returns to the element so that its children can be read.
            xPathNavigator.MoveToFirstAttribute(); // move to attributes
            userQuestions.UserId = xPathNavigator.ValueAsInt;
            xPathNavigator.MoveToParent();

            // The first child element is the question id and the next sibling is the answer.
            // ValueAsInt throws if the text is not an integer.
            xPathNavigator.MoveToChild(XPathNodeType.Element);
            userQuestions.QuestionId = xPathNavigator.ValueAsInt;

            xPathNavigator.MoveToNext(XPathNodeType.Element);
            userQuestions.Answer = xPathNavigator.Value;

            return userQuestions;
        }

        protected override User UsersTableFromXml(XPathNavigator xPathNavigator)
        {
            User user = base.UsersTableFromXml(xPathNavigator);

            // The flag must follow every earlier user element.
            xPathNavigator.MoveToNext(XPathNodeType.Element);
            user.ResetSecurityQuestions = bool.Parse(xPathNavigator.Value);

            return user;
        }

        #endregion
    }
}
