/*
 * Flattened response row holding an Id, a Type number, and check time, type, area, item, value and
 * image fields.
 */
using System;
using SyleNix.Model.Entity;

namespace SyleNix.Model.Response
{
    public class NoDisposeRes
    {
        public int Id { get; set; }
        public int Type { get; set; }

        public DateTime CheckDt { get; set; }

        public string CheckType { get; set; }

        public string CheckArea { get; set; }

        public string CheckItem { get; set; }

        public string CheckVal { get; set; }

        public string CheckImg { get; set; }

    }
}
