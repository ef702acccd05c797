using System;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace OnlineVideos.Data
{
    /// <summary>
    /// Reads and writes rows of the table named after T. DownLoadFromBlog finds these members by
    /// name, so each has a single form.
    /// </summary>
    public class InsertData<T> where T : new()
    {
        public T ParameterList { get; set; }

        /// <summary>
        /// Turns an element named after T into an entity: each child sets the property of its
        /// name, and properties without a child keep their defaults.
        /// </summary>
        public T XMLToEntity(string xml)
        {
            XElement element = XElement.Parse(xml);
            T entity = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                XElement child = element.Element(p.Name);
                if (child != null)
                {
                    p.SetValue(entity, Convert.ChangeType(child.Value, p.PropertyType, CultureInfo.InvariantCulture), null);
                }
            }
            return entity;
        }

        /// <summary>
        /// Writes ParameterList into T's table and returns once it is written.
        /// </summary>
        public void Insert()
        {
            Constants.connection.InsertAsync(ParameterList).Wait();
        }
    }
}
