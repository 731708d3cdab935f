/*
 * Entity for one event row whose message packs four semicolon-separated fields: type, user id,
 * file name and comment. UserId reads and rewrites the second field instead of holding its own
 * value.
 */
using System;

namespace ExportImportTool.Tables.Entities
{
    public class Event : Entity
    {
        #region Event message attributes

        /// <summary>
        /// The values give field positions in the split message, 0 to 3.
        /// </summary>
        private enum EventMessageAttributes
        {
            Type,
            UserId,
            FileName,
            Comment
        }

        #endregion

        #region Fields

        private int eventId;
        private int severity;
        private string sourceName;
        private DateTime timeStamp;
        private string eventMessage;

        #endregion

        #region Properties

        public int EventId { get => eventId; set => eventId = value; }
        public int Severity { get => severity; set => severity = value; }
        public string SourceName { get => sourceName; set => sourceName = value; }
        public DateTime TimeStamp { get => timeStamp; set => timeStamp = value; }
        public string EventMessage { get => eventMessage; set => eventMessage = value; }
        public int UserId {
            // For example "3;7;a.txt;note" gives 7; a non-numeric second field makes int.Parse
            // throw.
            get => int.Parse(EventMessage.Split(';')[(int)EventMessageAttributes.UserId]);
            set {
                var eventMessageValues = EventMessage.Split(';');
                // Rebuilds the message from the other three fields, e.g. setting 12 gives
                // "3;12;a.txt;note"; a message with fewer than four fields throws, and fields past
                // the fourth are dropped.
                EventMessage = string.Format("{0};{1};{2};{3}",
                    eventMessageValues[(int)EventMessageAttributes.Type],
                    value.ToString(),
                    eventMessageValues[(int)EventMessageAttributes.FileName],
                    eventMessageValues[(int)EventMessageAttributes.Comment]
                );
            }
        }

        #endregion

        public const string EntityName = "Event";

        public override string GetEntityName()
        {
            return EntityName;
        }
    }
}
