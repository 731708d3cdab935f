/*
 * Entity linking a user to a question and the answer given, identified by the fixed entity name
 * "UserQuestions".
 */
namespace ExportImportTool.Tables.Entities
{
    class UserQuestions : Entity  
    {
        private int userId;
        private int questionId;
        private string answer;

        public int UserId { get => userId; set => userId = value; }
        public int QuestionId { get => questionId; set => questionId = value; }
        public string Answer { get => answer; set => answer = value; }

        public const string EntityName = "UserQuestions";

        /// <summary>
        /// Returns the constant, so every instance reports the same name.
        /// </summary>
        public override string GetEntityName()
        {
            return EntityName;
        }
    }
}
