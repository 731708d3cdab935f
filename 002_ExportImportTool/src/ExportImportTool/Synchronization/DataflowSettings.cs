/*
 * Holds the choices for one export or import run: direction, file path, a fixed ordered list of
 * table names, an all-data flag and a date window. Changing direction through SetDirection
 * discards the chosen file.
 */
using System.Collections.Generic;

namespace ExportImportTool.Synchronization
{
    public class DataflowSettings
    {
        private DataflowDirection direction;
        private string fileName = null;
        /// <summary>
        /// The export command walks this list in order, so the order here is the order in which
        /// tables are dumped into the file.
        /// </summary>
        private readonly List<string> dataTables = new List<string>();
        private DateFilter dateFilter = new DateFilter();

        public DataflowSettings()
        {
            dataTables.Add("storages");
            dataTables.Add("users");
            dataTables.Add("categories");
            dataTables.Add("cameras");
            dataTables.Add("files");
            dataTables.Add("masterlog");
            dataTables.Add("cloudAccount");
            dataTables.Add("userQuestions");
        }

        public bool AllData { get; set; }

        public DateFilter DateTimeFilter
        {
            get { return dateFilter; }
            set
            {
                // An invalid filter is not stored; a fresh default window of the last 30 days
                // takes its place.
                dateFilter = value.IsValid() ? value : new DateFilter();
            }
        }

        public DataflowDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        public List<string> DataTables
        {
            get { return dataTables; }
        }

        public void SetDirection(DataflowDirection newDirection)
        {
            // Only SetDirection clears the file name; assigning Direction directly keeps it.
            if (direction != newDirection) fileName = null;
            direction = newDirection;
        }
    }
}
