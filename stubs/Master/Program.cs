/*
 * Stand-in for the main POS program (the master), which is not here. It reads one kAction from
 * the JSON file given on its command line (tables as arrays of row objects), sends it to
 * tcp://localhost:5010/TestService the way the master does, and prints the answer's three fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using IDDAL.RemoteIngenico;
using Newtonsoft.Json.Linq;

namespace Master
{
    public static class Program
    {
        /// <summary>The column types of the tables as the master hands them; any other column is text.</summary>
        private static readonly Dictionary<string, Type> Kolonlar = new Dictionary<string, Type>
        {
            { "OdemeTuru", typeof(string) }, { "Tutar", typeof(uint) }, { "OdemeID", typeof(int) },
            { "Kisim", typeof(int) }, { "Miktar", typeof(uint) }, { "Kdv", typeof(int) },
            { "Birim", typeof(byte) }, { "Ondalik", typeof(byte) }
        };

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Kullanım: Master.exe islem.json");
                return 2;
            }
            ChannelServices.RegisterChannel(new TcpClientChannel(), false);
            cTransfer transfer = (cTransfer)Activator.GetObject(typeof(cTransfer), "tcp://localhost:5010/TestService");
            kResponse response = transfer.SlaveCall(Oku(File.ReadAllText(args[0])));
            Console.WriteLine("s_Result: " + response.s_Result);
            Console.WriteLine("uniqid: " + response.uniqid);
            Console.WriteLine("errorMessage: " + response.errorMessage);
            return 0;
        }

        public static kAction Oku(string json)
        {
            kAction action = new kAction();
            foreach (JProperty property in JObject.Parse(json).Properties())
            {
                FieldInfo field = typeof(kAction).GetField(property.Name);
                field.SetValue(action, field.FieldType == typeof(DataTable) ? Tablo((JArray)property.Value) : property.Value.ToObject(field.FieldType));
            }
            return action;
        }

        private static DataTable Tablo(JArray rows)
        {
            DataTable table = new DataTable();
            foreach (JObject row in rows)
                foreach (JProperty cell in row.Properties())
                    if (!table.Columns.Contains(cell.Name))
                        table.Columns.Add(cell.Name, Kolonlar.TryGetValue(cell.Name, out Type type) ? type : typeof(string));
            foreach (JObject row in rows)
            {
                DataRow dataRow = table.NewRow();
                foreach (JProperty cell in row.Properties())
                    dataRow[cell.Name] = cell.Value.ToObject(table.Columns[cell.Name].DataType);
                table.Rows.Add(dataRow);
            }
            return table;
        }
    }
}
