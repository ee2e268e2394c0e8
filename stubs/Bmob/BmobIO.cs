// Cloud table service replacement (small working replacement): cn.bmob.io, the table row base class, the
// field reader and writer the rows use, the Bmob number/boolean boxes and the query options.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace cn.bmob.io
{
    /// <summary>A row of a cloud table. Subclasses move their own fields in readFields and out in write.</summary>
    public abstract class BmobTable
    {
        public string objectId { get; set; }
        public string createdAt { get; set; }
        public string updatedAt { get; set; }

        public virtual void readFields(BmobInput input)
        {
            objectId = input.getString("objectId");
            createdAt = input.getString("createdAt");
            updatedAt = input.getString("updatedAt");
        }

        /// <summary>all = false when the row is sent to Create/Update: the service's own fields are not sent.</summary>
        public virtual void write(BmobOutput output, bool all)
        {
            if (!all) return;
            output.Put("objectId", objectId);
            output.Put("createdAt", createdAt);
            output.Put("updatedAt", updatedAt);
        }

        /// <summary>The row's fields as JSON, as write(all) gives them.</summary>
        public override string ToString()
        {
            var output = new BmobOutput();
            write(output, true);
            return cn.bmob.tools.BmobStore.RowText(output.fields);
        }
    }

    /// <summary>Reads one stored row: a missing or null field answers null.</summary>
    public class BmobInput
    {
        readonly IDictionary<string, object> fields;
        internal BmobInput(IDictionary<string, object> fields) { this.fields = fields; }

        object Value(string key) => fields.TryGetValue(key, out var v) ? v : null;

        public string getString(string key)
        {
            switch (Value(key))
            {
                case null: return null;
                case string s: return s;
                case bool b: return b ? "true" : "false";
                case long l: return l.ToString(CultureInfo.InvariantCulture);
                case double d: return d.ToString(CultureInfo.InvariantCulture);
                case JsonElement e: return e.GetRawText();
                default: return Value(key).ToString();
            }
        }

        public BmobInt getInt(string key)
        {
            switch (Value(key))
            {
                case long l: return new BmobInt((int)l);
                default: return null;
            }
        }

        public BmobBoolean getBoolean(string key)
        {
            switch (Value(key))
            {
                case bool b: return new BmobBoolean(b);
                default: return null;
            }
        }
    }

    /// <summary>Collects the fields a row writes. Put of a null value writes nothing.</summary>
    public class BmobOutput
    {
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public void Put(string key, object value)
        {
            switch (value)
            {
                case null: return;
                case BmobInt i: fields[key] = (long)i.Get(); return;
                case BmobBoolean b: fields[key] = b.Get(); return;
                case string s: fields[key] = s; return;
            }
        }
    }

    /// <summary>A number column's value.</summary>
    public class BmobInt
    {
        readonly int value;
        public BmobInt(int value) { this.value = value; }
        public int Get() => value;
        public static implicit operator BmobInt(int value) => new BmobInt(value);
        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>A boolean column's value.</summary>
    public class BmobBoolean
    {
        readonly bool value;
        public BmobBoolean(bool value) { this.value = value; }
        public bool Get() => value;
        public static implicit operator BmobBoolean(bool value) => new BmobBoolean(value);
        public override string ToString() => value ? "true" : "false";
    }

    /// <summary>Options of a Find: one order (descending), a count limit, the fields to answer.</summary>
    public class BmobQuery
    {
        internal string orderField;
        internal int limit = -1;
        internal string[] keys;

        public BmobQuery OrderByDescending(string field)
        {
            orderField = field;
            return this;
        }

        public BmobQuery Limit(int count)
        {
            limit = count;
            return this;
        }

        /// <summary>Only these fields (and objectId, createdAt, updatedAt) come back in the rows.</summary>
        public BmobQuery Select(params string[] keys)
        {
            this.keys = keys;
            return this;
        }
    }
}
