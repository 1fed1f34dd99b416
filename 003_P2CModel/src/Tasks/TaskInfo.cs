/*
 * Holds the display and persisted state of a task: name, source, destination, state, progress and
 * two durations. XML serialization skips the Task reference and the TimeSpan fields, and stores
 * each duration through a string property that round-trips TimeSpan.ToString and TimeSpan.Parse.
 * The copy constructor copies each field, including the Task reference.
 */
using System;
using System.Xml.Serialization;

using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;

namespace P2CModel.Tasks
{
[Serializable()]
public class TaskInfo
{
    [XmlIgnore]
    public ITask Task;
    public string Name = "";
    public string Source = "";
    public string Destination = "";
    public TaskState TaskState;
    public string Progress = "";
    public string ProgressCount;
    [XmlIgnore]
    public TimeSpan ElapsedTime;
    [XmlIgnore]
    public TimeSpan ProcessingTime;

    /// <summary>
    /// TimeSpan.ToString gives a form such as "1.02:03:04" that TimeSpan.Parse reads back. An empty
    /// string leaves the value at its previous value, which is zero for a new instance.
    /// </summary>
    [XmlElement("ElapsedTime", DataType = "duration")]
    public string XmlElapsedTime
    {
        get { return ElapsedTime.ToString(); }
        set
        {
            if (value != "")
            {
                ElapsedTime = TimeSpan.Parse(value);
            }
        }
    }
    [XmlElement("ProcessingTime", DataType = "duration")]
    public string XmlProcessingTime
    {
        get { return ProcessingTime.ToString(); }
        set
        {
            if (value != "")
            {
                ProcessingTime = TimeSpan.Parse(value);
            }
        }
    }
    
    public TaskInfo()
    {
    }
    public TaskInfo(TaskInfo info)
    {
        Task = info.Task;
        Name = info.Name;
        Source = info.Source;
        Destination = info.Destination;
        TaskState = info.TaskState;
        Progress = info.Progress;
        ProgressCount = info.ProgressCount;
        ProcessingTime = info.ProcessingTime;
        ElapsedTime = info.ElapsedTime;
    }

    /// <summary>
    /// With one or more whole days, the days format gets four values; otherwise the three-value
    /// format is used. For example, 26 hours 3 minutes 4 seconds gives Days 1, Hours 2, Minutes 3,
    /// Seconds 4. Hours never exceed 23.
    /// </summary>
    public string ProcessingTimeString
    {
        get
        {
            if (ProcessingTime.Days > 0)
            {
                return String.Format(
                    Model.Model.MainModel.ResourceManager.
                    GetHeader("Task.ElapsedTime.FormatDays"),
                    ProcessingTime.Days, ProcessingTime.Hours, 
                    ProcessingTime.Minutes, ProcessingTime.Seconds);
            }
            return String.Format(
                Model.Model.MainModel.ResourceManager.
                GetHeader("Task.ElapsedTime.Format"),
                ProcessingTime.Hours,
                ProcessingTime.Minutes, ProcessingTime.Seconds);
        }
    }

    /// <summary>
    /// Formats ElapsedTime the same way ProcessingTimeString formats ProcessingTime, using the same
    /// two resource formats.
    /// </summary>
    public string ElapsedTimeString
    {
        get
        {
            if (ElapsedTime.Days > 0)
            {
                return String.Format(
                    Model.Model.MainModel.ResourceManager.
                    GetHeader("Task.ElapsedTime.FormatDays"),
                    ElapsedTime.Days, ElapsedTime.Hours,
                    ElapsedTime.Minutes, ElapsedTime.Seconds);
            }
            return String.Format(
                Model.Model.MainModel.ResourceManager.
                GetHeader("Task.ElapsedTime.Format"), ElapsedTime.Hours,
                ElapsedTime.Minutes, ElapsedTime.Seconds);
        }
    }
}
}
