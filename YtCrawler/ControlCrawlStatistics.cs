/*
 * Draws a line chart inside a user control, with days along the X axis and a value labelled
 * "Number of videos" on the Y axis, using data read from an Oracle table. The Read button checks
 * or opens the server connection, sets dataPoints to -1 so the next paint shows a wait message,
 * builds a query on the table named in Settings and starts a background worker with it. The
 * completion handler disposes that command, restores the buttons and repaints. Paint draws a
 * status message, a size warning, or the grid, labels and a polyline scaled from the plotting
 * fields. Server and Settings must be set before Read is clicked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Oracle.DataAccess.Client;

namespace YtCrawler
{
    public partial class ControlCrawlStatistics : UserControl
    {
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.ComponentModel.Container components;
        private System.Windows.Forms.ToolStripButton toolStripButtonRead;
        private System.Windows.Forms.ToolStripButton toolStripButtonCancel;
        private System.ComponentModel.BackgroundWorker backgroundWorker;

        /// <summary>
        /// Dereferenced by the Read handler without a null check, so it must be assigned through
        /// Server first.
        /// </summary>
        private ControlServer server;
        private CrawlerConfigProperties settings;

        //data for plotting
        private int dataPoints;
        /// <summary>
        /// Paired with dataY by index; only the first dataPoints entries are plotted, with room for
        /// 1001 points.
        /// </summary>
        private DateTime[] dataX;
        private double[] dataY;
        /// <summary>
        /// Created in the Read handler and disposed in the completion handler, so it spans one
        /// worker run.
        /// </summary>
        private OracleCommand query;

        //messages to display when the read button has not been pressed
        //yet or when an error occured.
        private string[] defaultMessage = {"Invalid data",
                                           "An error occured while reading from database",
                                           "Please wait...",
                                           "Read from database to display statistics data"};

        //margins
        private Int16 topMargin;
        /// <summary>
        /// Pixel gaps between the control's edges and the plot rectangle; the left and bottom gaps
        /// hold the axis labels.
        /// </summary>
        private Int16 leftMargin;
        private Int16 bottomMargin;
        private Int16 rightMargin;

        //surface of the statistics
        private Int16 numDays;
        private DateTime startDay;
        private DateTime endDay;
        private double minY;
        private double maxY;
        /// <summary>
        /// The Y axis spans numY bands of incY each, falling from maxY at the top to maxY - numY *
        /// incY at the bottom.
        /// </summary>
        private double incY;    //increment along the Oy axis
        private Int16 numY;

        public ControlCrawlStatistics()
        {
            InitializeComponent();
            dataPoints = 0;
            dataX = new DateTime[1001];
            dataY = new double[1001];

            topMargin = 60;
            leftMargin = 60;
            rightMargin = 30;
            bottomMargin = 40;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlCrawlStatistics));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRead = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCancel = new System.Windows.Forms.ToolStripButton();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRead,
            this.toolStripButtonCancel});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(697, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripButtonRead
            // 
            this.toolStripButtonRead.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRead.Image")));
            this.toolStripButtonRead.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRead.Name = "toolStripButtonRead";
            this.toolStripButtonRead.Size = new System.Drawing.Size(77, 22);
            this.toolStripButtonRead.Text = "Read data";
            this.toolStripButtonRead.Click += new System.EventHandler(this.toolStripButtonRead_Click);
            // 
            // toolStripButtonCancel
            // 
            this.toolStripButtonCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonCancel.Enabled = false;
            this.toolStripButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCancel.Image")));
            this.toolStripButtonCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCancel.Name = "toolStripButtonCancel";
            this.toolStripButtonCancel.Size = new System.Drawing.Size(43, 22);
            this.toolStripButtonCancel.Text = "Cancel";
            this.toolStripButtonCancel.Click += new System.EventHandler(this.toolStripButtonCancel_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // ControlCrawlStatistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip);
            this.DoubleBuffered = true;
            this.Name = "ControlCrawlStatistics";
            this.Size = new System.Drawing.Size(697, 441);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ControlCrawlStatistics_Paint);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ControlServer Server
        {
            get { return server; }
            set { server = value; }
        }

        public CrawlerConfigProperties Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        private void ControlCrawlStatistics_Paint(object sender, PaintEventArgs e)
        {
            string yString;
            string xString;

            Pen pen = null;
            Graphics g = e.Graphics;
            Brush brush = new SolidBrush(Color.FromArgb(255, 32, 32, 32));
            
            // Clears the background on every paint, so the chart is fully redrawn each time.
            g.FillRectangle(brush, this.ClientRectangle);
            brush.Dispose();
            // Zero or negative dataPoints is a status code rather than a count, so a message
            // replaces the chart.
            if (dataPoints <= 0)
            {
                using (Font font = new System.Drawing.Font(SystemFonts.MenuFont, FontStyle.Bold))
                TextRenderer.DrawText(g, defaultMessage[dataPoints + 3], font,
                                      this.ClientRectangle, Color.White, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            else if ((this.Width < 400) || (this.Height < 300))
            {
                using (Font font = new System.Drawing.Font(SystemFonts.MenuFont, FontStyle.Bold))
                TextRenderer.DrawText(g, "Window too small", font,
                                      this.ClientRectangle, Color.White, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            else
            {
                // With the default 697x441 size this gives a 607x341 plot rectangle.
                Rectangle plotArea = new Rectangle(leftMargin, topMargin, this.Width - leftMargin - rightMargin, this.Height - topMargin - bottomMargin);
                pen = new Pen(Color.White);
                g.DrawRectangle(pen, plotArea );
                pen.Dispose();
                pen = new Pen(Color.FromArgb(255, 64, 64, 64));
                // Integer division. With a 607-pixel width and 7 days each column is 86 pixels, so
                // three faint lines split every day into quarters.
                if ((plotArea.Width / numDays) > 50)
                {
                    for (int i = 0; i < numDays; i++)
                    {
                        for (int j = 1; j < 4; j++)
                        {
                            g.DrawLine(pen, leftMargin + i * plotArea.Width / numDays + j * plotArea.Width / (numDays * 4), topMargin + 1, leftMargin + i * plotArea.Width / numDays + j * plotArea.Width / (numDays * 4), topMargin + plotArea.Height - 1);
                        }
                    }
                }
                // Each Y band is split into tenths only when it is taller than 50 pixels; 341 / 5
                // = 68 qualifies.
                if ((plotArea.Height / numY) > 50)
                {
                    for (int k = 0; k < numY; k++)
                    {
                        for (int j = 1; j < 10; j++)
                        {
                            g.DrawLine(pen, leftMargin + 1, topMargin + k * plotArea.Height / numY + j * plotArea.Height / (numY * 10), leftMargin + plotArea.Width - 1, topMargin + k * plotArea.Height / numY + j * plotArea.Height / (numY * 10));
                        }
                    }
                }
                pen.Dispose();
                pen = new Pen(Color.DarkGray);
                // Major lines start at 1 because the outer rectangle already draws the first and
                // last boundaries.
                for (int i = 1; i < numDays; i++)
                {
                    g.DrawLine(pen, leftMargin + i * plotArea.Width / numDays, topMargin + 1, leftMargin + i * plotArea.Width / numDays, topMargin + plotArea.Height - 1);
                }
                for (int i = 1; i < numY; i++)
                {
                    g.DrawLine(pen, leftMargin + 1, topMargin + i * plotArea.Height / numY, leftMargin + plotArea.Width - 1, topMargin + i * plotArea.Height / numY);
                }
                pen.Dispose();


                //write text on image
                for (int i = 0; i <= numDays; i++)
                {
                    TimeSpan day = new TimeSpan(i, 0, 0, 0);
                    DateTime currentDay = startDay + day;
                    xString = currentDay.Day + "/" + currentDay.Month;
                    Size size = System.Windows.Forms.TextRenderer.MeasureText(xString, SystemFonts.MenuFont);
                    System.Windows.Forms.TextRenderer.DrawText(g, xString, SystemFonts.MenuFont, new Rectangle(leftMargin + i * plotArea.Width / numDays - size.Width / 2,
                                                                                                                topMargin + plotArea.Height + 5, 100, 20), Color.White, TextFormatFlags.EndEllipsis);

                }

                for (int i = 0; i <= numY; i++)
                {
                    // Labels run from maxY at the top down by incY per band.
                    yString = (maxY - i * incY).ToString();
                    Size size = System.Windows.Forms.TextRenderer.MeasureText(yString, SystemFonts.MenuFont);
                    TextRenderer.DrawText(g, yString, SystemFonts.MenuFont, new Rectangle(0, topMargin + i * plotArea.Height / numY - 7, leftMargin, 20), Color.White, TextFormatFlags.EndEllipsis | TextFormatFlags.Right);
                }

                // Tenth-step labels appear only when a band is taller than 200 pixels, so they do
                // not overlap.
                if ((plotArea.Height / numY) > 200)
                {
                    for (int i = 0; i < numY; i++)
                    {
                        for (int j = 1; j < 10; j++)
                        {
                            yString = (maxY - i * incY - j * incY / 10).ToString();
                            Size size = System.Windows.Forms.TextRenderer.MeasureText(yString, SystemFonts.MenuFont);
                            TextRenderer.DrawText(g, yString, SystemFonts.MenuFont, new Rectangle(0, topMargin + i * plotArea.Height / numY + j * plotArea.Height / (numY * 10) - 7, leftMargin, 20), Color.White, TextFormatFlags.EndEllipsis | TextFormatFlags.Right);
                        }
                    }

                }
                TextRenderer.DrawText(g, "Date (day/month)", SystemFonts.MenuFont, new Rectangle(leftMargin, topMargin + plotArea.Height + 20, plotArea.Width, 20), Color.White, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter);
                TextRenderer.DrawText(g, "Number of videos", SystemFonts.MenuFont, new Rectangle(10, 30, 200, 20), Color.White, TextFormatFlags.EndEllipsis);

                pen.Dispose();
                pen = new Pen(Color.Lime);
                // Joins consecutive points, so the data must be in time order to form a
                // left-to-right line.
                for (int i = 1; i < dataPoints; i++)
                {
                    TimeSpan ts1 = (dataX[i - 1] - startDay);
                    // X is minutes since startDay over the whole span of numDays * 1440 minutes.
                    // With 7 days and width 607, a point 1.5 days in gives 61 + 605 * 2160 / 10080
                    // ≈ 190.
                    int x1 = (int)(leftMargin + 1 + (plotArea.Width - 2) * ts1.TotalMinutes / (numDays * 1440));
                    // Y is inverted so that maxY maps to the top edge and maxY - incY * numY maps
                    // to the bottom.
                    int y1 = (int)(topMargin + 1 + (plotArea.Height - 2) * (maxY - dataY[i - 1]) / (incY * numY));

                    TimeSpan ts2 = (dataX[i] - startDay);
                    int x2 = (int)(leftMargin + 1 + (plotArea.Width - 2) * ts2.TotalMinutes / (numDays * 1440));
                    int y2 = (int)(topMargin + 1 + (plotArea.Height - 2) * (maxY - dataY[i]) / (incY * numY));
                    g.DrawLine(pen, x1, y1, x2, y2);
                }

                pen.Dispose();

                
            }
        }


        private void toolStripButtonRead_Click(object sender, EventArgs e)
        {
            string queryString;

            //check the connection
            if (server.Connection.State != System.Data.ConnectionState.Open)
            {
                if (DialogResult.Yes == MessageBox.Show("The database " + server.DataSource + " is disconnected. Do you want to connect?",
                                                        "Connect to database", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                        MessageBoxDefaultButton.Button2))
                {
                    if (!server.Connect())
                    {
                        MessageBox.Show("Cannot connect to database " + server.DataSource + ". See the server log for more information.",
                                        "Database error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            
            //establish the new parameters to display the statistics
            dataPoints = -1;           
            // Refresh repaints at once, so the "Please wait..." message shows before the worker
            // starts.
            this.Refresh();

            //prepare the query for collecting data
            queryString = "SELECT crawl_first FROM " + settings.DbTableVideos + " ORDER BY crawl_first ASC";

            //create the command to pass to the worker thread
            query = new OracleCommand(queryString, server.Connection);
            query.AddToStatementCache = true;

            //stop user from pressing the read button
            toolStripButtonRead.Enabled = false;

            //start the track
            backgroundWorker.RunWorkerAsync(new DataThreadProperties(query));
            // Cancel is enabled only while a run is in progress, and the completion handler
            // disables it again.
            toolStripButtonCancel.Enabled = true;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            toolStripButtonCancel.Enabled = false;
            // Releases the command built for this run; the next Read click creates a new one.
            if (query != null) query.Dispose();
            //enable user to read data from database
            toolStripButtonRead.Enabled = true;

            //draw the statistics
            this.Refresh();
        }

        private void toolStripButtonCancel_Click(object sender, EventArgs e)
        {
            // Only requests cancellation; the run stops if the DoWork handler checks
            // CancellationPending, and RunWorkerCompleted still fires.
            backgroundWorker.CancelAsync();
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally block makes sure the base control is still disposed if releasing
                // resources throws.
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void ReleaseResources()
        {
            if (components != null)
                components.Dispose();
            // Clearing these references lets the message and point arrays be collected even if the
            // control object is still referenced.
            defaultMessage = null;
            dataX = null;
            dataY = null;
        }
    }
}
