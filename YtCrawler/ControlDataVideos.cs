/*
 * A user control that lets the user build a list of column filters, turns them into one
 * parameterized Oracle SELECT over the configured videos table, and streams the matching rows into
 * a grid on a background worker. Each filter choice is an index that selects parallel entries in
 * the column-name, operator and value arrays; Add stores the result as a DataFilter in a list
 * item's Tag. Read joins every stored filter with AND, binds their values as p0, p1 and so on, and
 * starts the worker. The worker passes each row back through ReportProgress, so the grid is only
 * touched on the UI thread; the completion handler disposes the command. Server and Settings must
 * be assigned before Read is clicked, because Read uses both without a null check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Oracle.DataAccess.Client;

namespace YtCrawler
{
    public partial class ControlDataVideos : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ControlDataVideos()
            : base()
        {
            // Any exception during setup disposes the control through the base class and is then
            // rethrown to the caller.
            try
            {
                InitializeComponent();

                // These object arrays are the exact item lists for the combo boxes; the other
                // arrays below are matched to them by index.
                this.comboBoxItemsAll = new object[] { "Equal", "Greater than", "Less than" };
                this.comboBoxItemsEqual = new object[] { "Equal" };
                this.comboBoxItemsCrawlType = new object[] { "Feed (0)", "Related (1)", "Response (2)", "User feed (3)", "User playlists (4)", "User subscriptions (5)", "User favorites (6)" };
                this.comboBoxItemsCrawlSchedule = new object[] { "Active (1)", "Inactive (2)" };
                // Each entry matches the item at the same index in toolStripComboBoxFilter, so
                // both lists must keep the same 16 entries in the same order. For example, index 4
                // is "Views" in the combo and "views" here.
                this.filterQueryParameter = new string[] { "author", "category", "duration", "published", "views", "comments", "rating", "crawl_master", "crawl_type", "crawl_first", "crawl_last", "crawl_slave", "crawl_schedule", "crawl_string", "crawl_errors", "crawl_error" };
                // These follow comboBoxItemsAll: Equal is " = ", Greater than is " > " and Less
                // than is " < ". The Equal-only list has Equal at index 0, which also maps to " =
                // ".
                this.filterQueryCondition = new string[] { " = ", " > ", " < " };
                // Each value matches the crawl-type or schedule display item at the same index.
                // For example, "Related (1)" is at index 1 and is bound as 1.
                this.filterQueryValueCrawlType = new ushort[] { 0, 1, 2, 3, 4, 5, 6 };
                this.filterQueryValueCrawlSchedule = new ushort[] { 1, 2 };

                // Set initial filter condition
                this.toolStripComboBoxFilterCondition.Items.AddRange(this.comboBoxItemsEqual);
                // Setting the filter index just below raises
                // toolStripComboBoxFilter_SelectedIndexChanged. That handler rebuilds this
                // condition list and the value controls for Author.
                this.toolStripComboBoxFilterCondition.SelectedIndex = 0;

                // Set initial filter type
                this.toolStripComboBoxFilter.SelectedIndex = 0;
            }
            catch 
            {
                base.Dispose(true);
                throw;
            }
        }
        
        private void toolStripTextBoxFilterValue_TextChanged(object sender, EventArgs e)
        {
            // This check covers only the typed filters. For Crawl Type and Crawl Schedule the text
            // box is hidden, and the selection handler enables Add directly.
            this.toolStripButtonAddFilter.Enabled = this.toolStripTextBoxFilterValue.Text != string.Empty;
        }



        /// <summary>
        /// The value is checked against the chosen column's type. Invalid input shows a message and
        /// adds nothing. queryValue is only the text shown in the filter list, while value is what
        /// gets bound to the database.
        /// </summary>
        private void toolStripButtonAddFilter_Click(object sender, EventArgs e)
        {
            string queryValue = null;
            object value = null;
            OracleDbType type = OracleDbType.Decimal;
            ListViewItem filterItem = null;
            ushort flags = 0;
            // The SQL fragment is the column name plus the operator. For example, Views with
            // "Greater than" gives "views > ", and Read appends the ":pN" placeholder to it.
            string queryParameter = this.filterQueryParameter[this.toolStripComboBoxFilter.SelectedIndex] + this.filterQueryCondition[this.toolStripComboBoxFilterCondition.SelectedIndex];

            switch (this.toolStripComboBoxFilter.SelectedIndex)
            {
                // Author
                case 0:
                    value = this.toolStripTextBoxFilterValue.Text;
                    // Author is the one column bound as Char instead of Varchar2. Its flag value
                    // of 11 is passed to DataFilter unchanged.
                    type = OracleDbType.Char;
                    flags = 11;
                    queryValue = this.toolStripTextBoxFilterValue.Text;
                    break;
                // Duration
                case 2:
                // Views
                case 4:
                // Comments
                case 5:
                // Crawl Master
                case 7:
                // Crawl Slave
                case 11:
                // Crawl Errors
                case 14:
                // Crawl Error
                case 15:
                    int valueInt;
                    // Integer columns accept only Int32 text. For example, "1500" is bound as
                    // Decimal 1500, while "1.5" or "abc" is rejected.
                    if (!Int32.TryParse(this.toolStripTextBoxFilterValue.Text, out valueInt))
                    {
                        MessageBox.Show("The value must be an integer number", "Input validation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    value = new Decimal(valueInt);
                    type = OracleDbType.Decimal;
                    queryValue = valueInt.ToString();
                    break;
                // Published
                case 3:
                // Crawl First Date
                case 9:
                // Crawl Last Date
                case 10:
                    DateTime valueDate;
                    // The date is parsed with the current culture. The display text joins the
                    // short date and the long time, so a time part is still visible in the list.
                    if (!DateTime.TryParse(this.toolStripTextBoxFilterValue.Text, out valueDate))
                    {
                        MessageBox.Show("The value must be a date/time", "Input validation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    value = valueDate;
                    type = OracleDbType.Date;
                    queryValue = valueDate.ToShortDateString() + " " + valueDate.ToLongTimeString();
                    break;
                // Rating
                case 6:
                    double valueDouble;
                    // The number is parsed with the current culture. A value beyond Decimal's
                    // range, such as 1e30, makes the Decimal constructor throw an
                    // OverflowException.
                    if (!Double.TryParse(this.toolStripTextBoxFilterValue.Text, out valueDouble))
                    {
                        MessageBox.Show("The value must be a floating point number", "Input validation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    value = new Decimal(valueDouble);
                    type = OracleDbType.Decimal;
                    queryValue = valueDouble.ToString();
                    break;
                // Crawl Type
                case 8:
                    // The selected item is turned into its stored number. For example, "User feed
                    // (3)" at index 3 is bound as 3, and the list shows the item text.
                    value = new Decimal((int)this.filterQueryValueCrawlType[this.toolStripComboBoxFilterValue.SelectedIndex]);
                    type = OracleDbType.Decimal;
                    queryValue = this.toolStripComboBoxFilterValue.Text;
                    break;
                // Crawl Schedule
                case 12:
                    value = new Decimal((int)this.filterQueryValueCrawlSchedule[this.toolStripComboBoxFilterValue.SelectedIndex]);
                    type = OracleDbType.Decimal;
                    queryValue = this.toolStripComboBoxFilterValue.Text;
                    break;
                // Category
                case 1:
                // Crawl String
                case 13:
                // Category, Crawl String and any unlisted index are bound as Varchar2 text without
                // parsing, and carry flag value 256.
                default:
                    value = this.toolStripTextBoxFilterValue.Text;
                    type = OracleDbType.Varchar2;
                    queryValue = this.toolStripTextBoxFilterValue.Text;
                    flags = 256;
                    break;
            }

            filterItem = new ListViewItem(this.toolStripComboBoxFilter.Text, 0);
            filterItem.SubItems.Add(this.toolStripComboBoxFilterCondition.Text);
            filterItem.SubItems.Add(queryValue);
            // Read uses only this DataFilter. The list columns are just for display.
            filterItem.Tag = new DataFilter(queryParameter, type, flags, value);
            this.listViewFilter.Items.Add(filterItem);
            this.toolStripButtonClearFilters.Enabled = true; // Valid, because filter was previously added

            // For typed filters, clearing the text raises TextChanged, which disables Add until a
            // new value is entered.
            this.toolStripTextBoxFilterValue.Text = string.Empty;
        }



        /// <summary>
        /// Columns that can be ordered get all three operators, and every other column gets only
        /// Equal. Then the value control is switched between free text and a fixed list.
        /// </summary>
        private void toolStripComboBoxFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.toolStripComboBoxFilterCondition.Items.Clear();

            switch (this.toolStripComboBoxFilter.SelectedIndex)
            {
                // Duration
                case 2:
                // Published
                case 3:
                // Views
                case 4:
                // Comments
                case 5:
                // Rating
                case 6:
                // Crawl First Date
                case 9:
                // Crawl Last Date
                case 10:
                // Crawl Errors
                case 14:
                    this.toolStripComboBoxFilterCondition.Items.AddRange(this.comboBoxItemsAll);
                    break;
                // Author
                case 0:
                // Category
                case 1:
                // Crawl Master
                case 7:
                // Crawl Type
                case 8:
                // Crawl Slave
                case 11:
                // Crawl Schedule
                case 12:
                // Crawl String
                case 13:
                // Crawl Error
                case 15:
                default:
                    this.toolStripComboBoxFilterCondition.Items.AddRange(this.comboBoxItemsEqual);
                    break;
            }

            switch (this.toolStripComboBoxFilter.SelectedIndex)
            {
                // Crawl Type
                case 8:
                    // Crawl Type and Crawl Schedule choose from a fixed list that always has a
                    // selection, so Add can be enabled straight away.
                    this.toolStripTextBoxFilterValue.Visible = false;
                    this.toolStripComboBoxFilterValue.Visible = true;
                    this.toolStripComboBoxFilterValue.Items.Clear();
                    this.toolStripComboBoxFilterValue.Items.AddRange(this.comboBoxItemsCrawlType);
                    this.toolStripComboBoxFilterValue.SelectedIndex = 0;
                    this.toolStripButtonAddFilter.Enabled = true;
                    break;
                // Crawl Schedule
                case 12:
                    this.toolStripTextBoxFilterValue.Visible = false;
                    this.toolStripComboBoxFilterValue.Visible = true;
                    this.toolStripComboBoxFilterValue.Items.Clear();
                    this.toolStripComboBoxFilterValue.Items.AddRange(this.comboBoxItemsCrawlSchedule);
                    this.toolStripComboBoxFilterValue.SelectedIndex = 0;
                    this.toolStripButtonAddFilter.Enabled = true;
                    break;
                default:
                    // Typed columns start with an empty text box, and Add stays disabled until
                    // something is typed.
                    this.toolStripTextBoxFilterValue.Visible = true;
                    this.toolStripComboBoxFilterValue.Visible = false;
                    this.toolStripTextBoxFilterValue.Text = string.Empty;
                    this.toolStripButtonAddFilter.Enabled = false;
                    break;
            }

            // This must come after the refill, because Items.Clear leaves the condition
            // unselected. toolStripButtonAddFilter_Click uses this index into
            // filterQueryCondition.
            this.toolStripComboBoxFilterCondition.SelectedIndex = 0;
        }



        private void listViewFilter_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // MultiSelect is off, so this event also fires when the old item is deselected. The
            // button ends up following whether an item is currently selected.
            this.toolStripButtonDeleteFilter.Enabled = e.IsSelected;
        }



        private void toolStripButtonDeleteFilter_Click(object sender, EventArgs e)
        {
            // Delete is only enabled while an item is selected, so SelectedItems[0] is that single
            // item.
            this.listViewFilter.Items.Remove(this.listViewFilter.SelectedItems[0]);
            // Clear stays enabled only while at least one filter remains.
            this.toolStripButtonClearFilters.Enabled = this.listViewFilter.Items.Count > 0;
        }



        /// <summary>
        /// Read the videos that match every filter
        /// </summary>
        private void toolStripButtonRead_Click(object sender, EventArgs e)
        {
            // The filter counter sets both the placeholder name and whether the joining word is
            // WHERE or AND.
            int parameter = 0;

            //check the connection
            if (this.server.Connection.State != ConnectionState.Open)
            {
                // No is the default button. Declining, or a failed Connect, leaves the grid and
                // the buttons unchanged.
                if (DialogResult.Yes == MessageBox.Show("The database " + this.server.DataSource + " is disconnected. Do you want to connect?",
                                                        "Connect to database", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                        MessageBoxDefaultButton.Button2))
                {
                    if (!this.server.Connect())
                    {
                        MessageBox.Show("Cannot connect to database " + this.server.DataSource + ". See the server log for more information.",
                                        "Database error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            // Rows are cleared before the worker starts, so row indices, header numbers and the
            // first-row selection all start again at 0.
            this.dataGridView.Rows.Clear();

            // The columns in the order backgroundWorker_DoWork reads them, and one condition for
            // each filter, its value bound as parameter p0, p1 and so on.
            this.query = new OracleCommand("SELECT id, title, author, duration, category, published, views, comments, rating, crawl_master, crawl_type, crawl_slave, crawl_schedule, crawl_string, crawl_errors, crawl_error, crawl_first, crawl_last FROM " + this.settings.DbTableVideos,
                                           this.server.Connection);
            this.query.AddToStatementCache = true;
            foreach (ListViewItem filterItem in this.listViewFilter.Items)
            {
                DataFilter filter = filterItem.Tag as DataFilter;
                // For example, filters "views > " 1000 and "author = " give " WHERE views > :p0
                // AND author = :p1". Values are bound as parameters, but the table name is joined
                // from settings as text.
                this.query.CommandText += ((0 == parameter) ? " WHERE " : " AND ") + filter.Parameter + ":p" + parameter;
                this.query.Parameters.Add("p" + parameter, filter.Type, filter.Value, ParameterDirection.Input);
                parameter++;
            }

            // Read stays disabled while the worker runs; RunWorkerAsync throws if it is called
            // while the worker is still busy.
            this.toolStripButtonRead.Enabled = false;
            this.toolStripButtonCancel.Enabled = true;

            // The wrapper only travels as the argument, and DoWork disposes it. DoWork runs
            // this.query from the field.
            this.backgroundWorker.RunWorkerAsync(new DataThreadProperties(this.query));
        }



        /// <summary>
        /// Background task: Read YouTube crawler data from database
        /// </summary>
        /// <param name="sender">BackgroundWorker</param>
        /// <param name="e">DataThreadProperties</param>
        private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // This runs on the worker thread and never touches a control; every row and every
            // error goes back through ReportProgress.
            OracleDataReader dataReader = null;
            UInt32 itemId = 0;
            DataVideoProperties videoProperties = null;
            DataThreadProperties properties = e.Argument as DataThreadProperties;
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;

            try
            {
                dataReader = this.query.ExecuteReader();

                // A cancel request is checked once per row, so reading stops before the next row
                // is turned into a grid entry.
                while (dataReader.Read() && !worker.CancellationPending)
                {
                    // Verify that there are as many columns as there should be
                    if (dataReader.FieldCount == 18)
                    {
                        // This runs only when the SELECT returns all 18 columns. Their order here
                        // must match the SELECT in toolStripButtonRead_Click. A NULL value in any
                        // column makes its typed getter throw, which ends the read through the
                        // catch.
                        videoProperties = new DataVideoProperties(dataReader.GetString(0), dataReader.GetString(1), dataReader.GetString(2), dataReader.GetDecimal(3), dataReader.GetString(4),
                                                                  dataReader.GetDateTime(5), dataReader.GetDecimal(6), dataReader.GetDecimal(7), dataReader.GetDecimal(8), dataReader.GetDecimal(9),
                                                                  dataReader.GetDecimal(10), dataReader.GetDecimal(11), dataReader.GetDecimal(12), dataReader.GetString(13), dataReader.GetDecimal(14),
                                                                  dataReader.GetDecimal(15), dataReader.GetDateTime(16), dataReader.GetDateTime(17));
                        // Code 0 means a row; itemId counts every row read so far.
                        worker.ReportProgress(0, new DataVideoUserState(0, itemId, videoProperties));
                    }
                    itemId++;
                }
            }
            catch (Exception exception)
            {
                // Code 1 carries the message; any exception ends the read after the rows already
                // sent.
                worker.ReportProgress(0, new DataVideoUserState(1, exception.Message));
            }
            finally
            {
                // The reader and the worker argument are disposed here whether the read finished,
                // failed or was cancelled.
                if (null != dataReader)
                    dataReader.Dispose();
                // The wrapper passed to RunWorkerAsync is disposed here along with the reader.
                if (null != properties)
                    properties.Dispose();
            }
        }



        /// <summary>
        /// Background task all eventually completed, eventually cancelled
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread after DoWork ends, whether it finished, failed or was
            // cancelled. It resets the buttons to their idle state.
            this.toolStripButtonCancel.Enabled = false;
            if (null != this.query)
                this.query.Dispose();
            this.toolStripButtonRead.Enabled = true;
        }



        /// <summary>
        /// Progress changed, show data row or error message
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Code 0 adds one grid row and code 1 shows one error box; any other code does
            // nothing.
            DataVideoUserState userState = e.UserState as DataVideoUserState;
            object[] columns = null;
            int rowIndex = -1;

            switch (userState.Code)
            {
                case 0:
                    columns = new object[] { userState.Properties.Id, userState.Properties.Title, userState.Properties.Author, userState.Properties.Duration, userState.Properties.Category, 
                                         userState.Properties.Published, userState.Properties.Views, userState.Properties.Comments, userState.Properties.Rating, userState.Properties.CrawlMaster,
                                         userState.Properties.CrawlType, userState.Properties.CrawlSlave, userState.Properties.CrawlSchedule, userState.Properties.CrawlString, userState.Properties.CrawlErrors,
                                         userState.Properties.CrawlError, userState.Properties.CrawlFirst, userState.Properties.CrawlLast};
                    // The row is added in the column order of the grid and the SELECT. The
                    // properties object is kept in Tag for the selection handler and the snapshot
                    // button.
                    rowIndex = this.dataGridView.Rows.Add(columns);
                    this.dataGridView.Rows[rowIndex].Tag = userState.Properties;
                    // Row headers show 1-based numbers, so rowIndex 0 is shown as "1". The first
                    // row is also shown in the property grid.
                    this.dataGridView.Rows[rowIndex].HeaderCell.Value = (rowIndex + 1).ToString();
                    if (0 == rowIndex)
                        this.propertyGrid.SelectedObject = userState.Properties;
                    break;
                case 1:
                    MessageBox.Show("An error occurred while reading from database: " + userState.Message + ".", "Database error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }



        /// <summary>
        /// Show properties of selected row in a property grid
        /// </summary>
        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected; with none selected, the property
            // grid and the Snapshots button are cleared.
            if (0 == this.dataGridView.SelectedRows.Count)
            {
                this.propertyGrid.SelectedObject = null;
                this.toolStripButtonSnapshots.Enabled = false;
            }
            else
            {
                this.propertyGrid.SelectedObject = this.dataGridView.SelectedRows[0].Tag as DataVideoProperties;
                this.toolStripButtonSnapshots.Enabled = true; // Valid, because row was selected
            }
        }



        /// <summary>
        /// Raised to view the snapshots of the selected video
        /// </summary>
        public event EventHandler ViewSnapshot;



        /// <summary>
        /// Cancel background task
        /// </summary>
        private void toolStripButtonCancel_Click(object sender, EventArgs e)
        {
            // This only asks the worker to stop. DoWork notices at the next row, and
            // RunWorkerCompleted then restores the buttons.
            this.backgroundWorker.CancelAsync();
        }



        private void toolStripButtonClearFilters_Click(object sender, EventArgs e)
        {
            // With no filters left, the next Read queries every row in the table.
            this.listViewFilter.Items.Clear();
            this.toolStripButtonClearFilters.Enabled = false;
        }



        private void toolStripButtonSnapshots_Click(object sender, EventArgs e)
        {
            // The delegate is copied before the null check, so a handler removed between the check
            // and the call still leaves a non-null copy to call. Cells[0] is the ID column, and a
            // selected row exists because the button is only enabled while a row is selected.
            EventHandler handler = this.ViewSnapshot;
            if (null != handler)
                handler(this, new ViewSnapshotEventArgs(this.dataGridView.SelectedRows[0].Cells[0].Value.ToString()));
        }
    }
}
