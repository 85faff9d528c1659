using System;
using System.Collections.Generic;
using System.ComponentModel;
using Oracle.DataAccess.Client;

namespace YtCrawler
{
    public partial class ControlCrawlStatistics
    {
        /// <summary>
        /// Reads the crawl_first values of the Read button's query and fills what Paint draws: the
        /// running number of videos against time, the whole days it spans and a y axis with round
        /// labels.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            DataThreadProperties properties = e.Argument as DataThreadProperties;
            List<DateTime> times = new List<DateTime>();

            try
            {
                using (OracleDataReader dataReader = properties.Query.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            dataPoints = 0;
                            return;
                        }
                        times.Add(dataReader.GetDateTime(0));
                    }
                }
            }
            catch (Exception)
            {
                dataPoints = -2;
                return;
            }
            finally
            {
                properties.Dispose();
            }

            if (times.Count == 0)
            {
                dataPoints = -3;
                return;
            }

            // At most as many points as the arrays hold, taken evenly from the rows so that the
            // first and the last are kept; point i is the number of videos crawled by dataX[i].
            int points = Math.Min(times.Count, dataX.Length);
            for (int i = 0; i < points; i++)
            {
                int row = (points == 1) ? 0 : (int)((long)i * (times.Count - 1) / (points - 1));
                dataX[i] = times[row];
                dataY[i] = row + 1;
            }

            startDay = times[0].Date;
            endDay = times[times.Count - 1].Date.AddDays(1);
            numDays = (Int16)(endDay - startDay).Days;

            // The step is 1, 2 or 5 times a power of ten, the first at least a fifth of the count,
            // and there are enough steps from 0 to cover the count.
            double target = Math.Max(1, times.Count / 5.0);
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(target)));
            foreach (double factor in new double[] { 1, 2, 5, 10 })
            {
                incY = magnitude * factor;
                if (incY >= target)
                    break;
            }
            numY = (Int16)Math.Max(1, Math.Ceiling(times.Count / incY));
            minY = 0;
            maxY = numY * incY;

            dataPoints = points;
        }
    }
}
