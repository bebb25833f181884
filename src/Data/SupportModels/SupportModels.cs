using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace SELLELOR.Data.SupportModels
{
    /// <summary>
    /// What a supported base model can hold, read from conf\Devices.xml beside the program: the
    /// model element whose name attribute is the base model name, and its workflow-max attribute.
    /// A model not listed there holds no workflow.
    /// </summary>
    public class SupportModels
    {
        private int workflowMax = 0;

        public SupportModels(string baseModelName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\conf\Devices.xml");
            foreach (XmlNode model in doc.SelectNodes("model-list/*[@name]"))
            {
                if (model.Attributes["name"].Value == baseModelName && model.Attributes["workflow-max"] != null)
                    workflowMax = Convert.ToInt32(model.Attributes["workflow-max"].Value);
            }
        }

        /// <summary>
        /// The most workflows the model holds.
        /// </summary>
        public int Workflow_Max
        {
            get { return workflowMax; }
        }
    }
}
