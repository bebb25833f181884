using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using log4net;

using SELLELOR.Applications.MainDialog;

namespace SELLELOR.Data
{
    /// <summary>
    /// A list of values kept in one XML file in the folder of ws.data (ApplicationData\RDT tool),
    /// read and written whole. Each settings store of the program keeps its own file. Discovery
    /// stores devices from several threads at once, so a read, change and write of the file is
    /// done by one thread at a time.
    /// </summary>
    public class XmlListStore<T> : BaseSettingLoader
    {
        private static ILog logger = LogManager.GetLogger("SELLELOR.log");
        private static XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
        private static readonly object fileLock = new object();

        public XmlListStore(string name)
        {
            fileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\RDT tool\" + name;
        }

        /// <summary>
        /// The stored list; null when there is no file, no entry, or the file cannot be read.
        /// </summary>
        public List<T> Load()
        {
            lock (fileLock)
            {
                try
                {
                    byte[] bytes = LoadDataFile();
                    if (bytes == null)
                        return null;
                    List<T> list = (List<T>)serializer.Deserialize(new MemoryStream(bytes));
                    return list.Count == 0 ? null : list;
                }
                catch (Exception ex)
                {
                    logger.Error("XmlListStore : Load() " + fileName + " ex.Message = " + ex.Message);
                    return null;
                }
            }
        }

        public bool Save(List<T> list)
        {
            lock (fileLock)
            {
                try
                {
                    MemoryStream stream = new MemoryStream();
                    serializer.Serialize(stream, list);
                    SaveDataFile(stream.ToArray());
                    return true;
                }
                catch (Exception ex)
                {
                    logger.Error("XmlListStore : Save() " + fileName + " ex.Message = " + ex.Message);
                    return false;
                }
            }
        }

        public bool Add(T value)
        {
            lock (fileLock)
            {
                List<T> list = Load() ?? new List<T>();
                list.Add(value);
                return Save(list);
            }
        }

        /// <summary>
        /// Puts value in place of the first entry that matches; false when none matches.
        /// </summary>
        public bool Replace(Predicate<T> match, T value)
        {
            lock (fileLock)
            {
                List<T> list = Load() ?? new List<T>();
                int index = list.FindIndex(match);
                if (index < 0)
                    return false;
                list[index] = value;
                return Save(list);
            }
        }

        /// <summary>
        /// Removes every entry that matches; false when none matches.
        /// </summary>
        public bool Remove(Predicate<T> match)
        {
            lock (fileLock)
            {
                List<T> list = Load() ?? new List<T>();
                if (list.RemoveAll(match) == 0)
                    return false;
                return Save(list);
            }
        }
    }
}
