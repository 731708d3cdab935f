/*
 * Adds UserQuestions export and appends resetSecurityQuestions to each user element. EntityToXml
 * writes UserQuestions elements itself and hands every other entity to the inherited writer.
 */
using System.Xml;
using ExportImportTool.Data._3_0_33;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_1_6
{
    internal class XmlDataWriter : _3_0_33.XmlDataWriter
    {
        #region XmlDataWriter Members

        protected override void EntityToXml(XmlWriter writer, Entity entity)
        {
            string entityName = entity.GetEntityName();

            switch (entityName)
            {
                case "UserQuestions":
                    writer.WriteStartElement("UserQuestions");
                    // The as cast yields null for any other type, so only UserQuestions entities
                    // may report this name.
                    WriteUserQuestionsData(writer, entity as UserQuestions);
                    writer.WriteEndElement();
                    break;
                default:
                    base.EntityToXml(writer, entity);
                    break;
            }
        }

        protected virtual void WriteUserQuestionsData(XmlWriter xmlWriter, UserQuestions userQuestions)
        {
            // The userId attribute is written before any child element, because XmlWriter accepts
            // attributes only before content. The question id and answer follow in the order the
            // reader walks them.
            xmlWriter.WriteAttributeString("userId", userQuestions.UserId.ToString());
            xmlWriter.WriteElementString("questionsId", userQuestions.QuestionId.ToString());
            xmlWriter.WriteElementString("answer", userQuestions.Answer);
        }

        protected override void WriteUserData(XmlWriter xmlWriter, User user)
        {
            base.WriteUserData(xmlWriter, user);

            // Written last, after all inherited user fields, as True or False.
            xmlWriter.WriteElementString("resetSecurityQuestions", user.ResetSecurityQuestions.ToString());
        }

        #endregion
    }
}
