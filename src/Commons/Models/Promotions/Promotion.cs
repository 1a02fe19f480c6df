/*
 * Named promotion with an end date, both set by the constructor; ToString prints the two on one
 * bracketed line.
 */
using System;

namespace Commons.Models.Promotions
{
    public class Promotion
    {
        public Promotion(string name, DateTime endDate)
        {
            Name = name;
            EndDate = endDate;
        }

        public string Name { get; protected set; }

        public DateTime EndDate { get; protected set; }

        public override string ToString()
        {
            return string.Format("[Promotion: Name={0}, EndDate={1}]", Name, EndDate);
        }
    }
}
