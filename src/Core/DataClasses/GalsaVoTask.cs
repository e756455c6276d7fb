/*
 * Saves a task to a file and reads it back: its selected tree items, a destination tab name and an
 * untyped destination settings object. saveGalsaVoTask serializes the given task to JSON and
 * saveTask writes that JSON as Base64. loadTask reverses both steps through readTaskFromFile and
 * returns a new GalsaVoTask.
 */
using GalsaVo.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace GalsaVo.Core.DataClasses
{
    class GalsaVoTask
    {
        public GalsaVoTask(List<TreeFileSelectedObject> treeFileSelectedObjects, String destinationTab)
        {
            this.treeFileSelectedObjects = treeFileSelectedObjects;
            this.destinationTab = destinationTab;
        }

        public GalsaVoTask()
        {
        }

        public List<TreeFileSelectedObject> treeFileSelectedObjects { get; set; }
        public String destinationTab { get; set; }
        /// <summary>
        /// Because this is typed object, loadTask gives back a Newtonsoft.Json token here (a
        /// JObject for a JSON object), not the destination class that was saved.
        /// </summary>
        public object destinationConfig { get; set; }

        private bool saveTask(string filePath, string task)
        {
            try
            {
                // Stored as Base64 of the UTF-8 bytes of the JSON; readTaskFromFile undoes the
                // same two steps in reverse order.
                System.IO.File.WriteAllText(filePath, Convert.ToBase64String(Encoding.UTF8.GetBytes(task)));
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex,false);
                return false;
            }
        }
        
        /// <summary>
        /// Serializes the task argument, not this instance. The message appears only when the write
        /// succeeded and showStatus is true.
        /// </summary>
        public bool saveGalsaVoTask(string configFilePath, GalsaVoTask task, System.Boolean showStatus)
        {
            bool saved;
            try
            {
                saved = saveTask(configFilePath, Newtonsoft.Json.JsonConvert.SerializeObject(task));
                if (saved && showStatus)
                {
                    Logger.DisplayLogInfo("Task Successfully Saved at : \n" + configFilePath, "Info");
                }
            }

            catch (Exception ex)
            {
                Logger.LogError(ex, "Error Saving this Task.");
                return false;
            }

            return saved;
        }

        String readTaskFromFile(String filePath)
        {
            // A missing file or text that is not Base64 throws here, and loadTask does not catch
            // it. Example: JSON {} is stored as e30=, which decodes back to {}.
            return Encoding.UTF8.GetString(Convert.FromBase64String(System.IO.File.ReadAllText(filePath)));
        }

        public GalsaVoTask loadTask(String filePath)
        {
            var taskJson = readTaskFromFile(filePath);
            return JsonConvert.DeserializeObject<GalsaVoTask>(taskJson);
        }
    }

    class GalsaVoTaskAttributes
    {
        public GalsaVoTaskAttributes()
        {

        }
    }
}
