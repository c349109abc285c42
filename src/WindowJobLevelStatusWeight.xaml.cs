/*
 * Fetches job level status weight entries for one class from a URL and inserts each into the db
 * table. It can also run the per-class count query for every class.
 */
using System;
using System.Windows;

namespace RagDoram
{
    public partial class WindowJobLevelStatusWeight : Window
    {
        private SQLiteWrapHelper db = new SQLiteWrapHelper(String.Empty);

        public WindowJobLevelStatusWeight()
        {
            InitializeComponent();
            // The import below inserts into this table, which nothing else creates first.
            db.CreateJobLevelStatusWeightTable();
        }

        private void button_test_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RagDoramHelper ragHelper = new RagDoramHelper();
                string url = textbox_url.Text;
                // The class number is whatever follows the last '='; for example, "...?class=7"
                // gives "7", cast to CLASS_INFO 7. A URL without '=' is parsed whole, fails
                // Convert.ToInt32, and the swallowed exception ends the import silently.
                string[] urlParams = url.Split('=');
                string strClassInfo = urlParams[urlParams.Length - 1];

                foreach(GlobalRagInfo.JobLevelStatusWeightInfo jobLevelStatusWeight in  ragHelper.GetClassInfo(url, (GlobalRagInfo.CLASS_INFO)Convert.ToInt32(strClassInfo)))
                {
                    db.InsertJobLevelStatusWeightInfo(jobLevelStatusWeight);

                }

            }
            catch (Exception)
            {

            }
        }

        private void button_testall_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                foreach(GlobalRagInfo.CLASS_INFO classInfo in Enum.GetValues(typeof(GlobalRagInfo.CLASS_INFO)))
                {
                    // Each count is run and discarded.
                    db.SelectJobLevelStatusWeightCount(classInfo);
                }

            }
            catch (Exception)
            {

            }
        }
    }
}
