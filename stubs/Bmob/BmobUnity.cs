// Cloud table service replacement (small working replacement): cn.bmob.api.BmobUnity, the component the
// game asks for Create, Update, Get and Find on cloud tables; the tables live in bmob.json (see
// cn.bmob.tools.BmobStore) and each answer reaches its callback on a later frame, as a server's would.
using System;
using System.Collections.Generic;
using System.Linq;
using cn.bmob.exception;
using cn.bmob.http;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.tools;
using UnityEngine;

namespace cn.bmob.api
{
    public class BmobUnity : MonoBehaviour
    {
        /// <summary>Adds a row made from data.write; answers its new objectId and createdAt.</summary>
        public void Create(string tablename, BmobTable data, BmobCallback<CreateCallbackData> callback)
        {
            Answer(callback, () =>
            {
                var tables = BmobStore.Load();
                if (!tables.TryGetValue(tablename, out var rows)) tables[tablename] = rows = new List<Dictionary<string, object>>();
                string now = BmobStore.Now();
                var row = new Dictionary<string, object>
                {
                    ["objectId"] = BmobStore.NewId(rows),
                    ["createdAt"] = now,
                    ["updatedAt"] = now,
                };
                foreach (var f in Written(data)) row[f.Key] = f.Value;
                rows.Add(row);
                BmobStore.Save(tables);
                return new CreateCallbackData { objectId = (string)row["objectId"], createdAt = now };
            });
        }

        /// <summary>Changes only the fields data.write puts (non-null values) of row objectId; answers updatedAt.</summary>
        public void Update(string tablename, string objectId, BmobTable data, BmobCallback<UpdateCallbackData> callback)
        {
            Answer(callback, () =>
            {
                var tables = BmobStore.Load();
                var row = Row(tables, tablename, objectId);
                foreach (var f in Written(data)) row[f.Key] = f.Value;
                string now = BmobStore.Now();
                row["updatedAt"] = now;
                BmobStore.Save(tables);
                return new UpdateCallbackData { updatedAt = now };
            });
        }

        /// <summary>Answers row objectId read into a new T, or "object not found for &lt;objectId&gt;.".</summary>
        public void Get<T>(string tablename, string objectId, BmobCallback<T> callback) where T : BmobTable
        {
            Answer(callback, () => Make<T>(Row(BmobStore.Load(), tablename, objectId)));
        }

        /// <summary>Answers the table's rows (file order, or the query's order), at most the query's limit, with the selected fields.</summary>
        public void Find<T>(string tablename, BmobQuery query, BmobCallback<QueryCallbackData<T>> callback) where T : BmobTable
        {
            Answer(callback, () =>
            {
                var tables = BmobStore.Load();
                IEnumerable<Dictionary<string, object>> rows = tables.TryGetValue(tablename, out var all)
                    ? all : new List<Dictionary<string, object>>();
                query = query ?? new BmobQuery();
                if (query.orderField != null)
                {
                    string key = query.orderField;
                    var comparer = Comparer<object>.Create(BmobStore.Compare);
                    Func<Dictionary<string, object>, object> value = r => r.TryGetValue(key, out var v) ? v : null;
                    rows = rows.OrderByDescending(value, comparer);
                }
                if (query.limit >= 0) rows = rows.Take(query.limit);
                if (query.keys != null)
                {
                    var keep = new HashSet<string>(query.keys.Concat(BmobStore.ServiceFields));
                    rows = rows.Select(r => r.Where(f => keep.Contains(f.Key)).ToDictionary(f => f.Key, f => f.Value));
                }
                return new QueryCallbackData<T> { results = rows.Select(Make<T>).ToList() };
            });
        }

        static Dictionary<string, object> Row(Dictionary<string, List<Dictionary<string, object>>> tables, string tablename, string objectId)
        {
            var row = tablename != null && tables.TryGetValue(tablename, out var rows)
                ? rows.FirstOrDefault(r => BmobStore.Id(r) == objectId) : null;
            return row ?? throw new BmobException("object not found for " + objectId + ".");
        }

        static T Make<T>(Dictionary<string, object> row) where T : BmobTable
        {
            T t = Activator.CreateInstance<T>();
            t.readFields(new BmobInput(new Dictionary<string, object>(row)));
            return t;
        }

        /// <summary>The fields a row sends: what its write puts, without the service's own fields.</summary>
        static IEnumerable<KeyValuePair<string, object>> Written(BmobTable data)
        {
            if (data == null) return Enumerable.Empty<KeyValuePair<string, object>>();
            var output = new BmobOutput();
            data.write(output, false);
            return output.fields.Where(f => !BmobStore.ServiceFields.Contains(f.Key)).ToList();
        }

        /// <summary>Does the work now (in call order) and hands the answer or the error to callback a frame later.</summary>
        static void Answer<R>(BmobCallback<R> callback, Func<R> work)
        {
            R result = default;
            BmobException error = null;
            try { result = work(); }
            catch (BmobException e) { error = e; }
            catch (Exception e) { error = new BmobException(e.Message, e); }
            Engine.Later(() =>
            {
                try { callback?.Invoke(error == null ? result : default, error); }
                catch (Exception e) { Engine.LogException(e); }
            });
        }
    }
}
