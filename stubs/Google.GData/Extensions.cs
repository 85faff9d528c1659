// Stand-in for the GData .NET client's Google.GData.Extensions: the gd:rating of an entry.
namespace Google.GData.Extensions
{
    public class Rating
    {
        private readonly double average;

        public Rating(double average)
        {
            this.average = average;
        }

        public double Average { get { return average; } }
    }
}
