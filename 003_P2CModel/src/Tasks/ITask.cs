using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UtilsLib.PropertyUtils;
using P2CModel.Sessions;
using dorlafen.Interfaces.CaseDB;

namespace P2CModel.Tasks
{
    /// <summary>
    /// Фильтр задач
    /// </summary>
    public interface ITaskFilter
    {
        /// <summary>
        /// Метод проверки задачи. Возвращает true, если задача проходит проверку.
        /// </summary>
        bool Validate(ITask task);
    }

    /// <summary>
    /// A case task with a lifecycle: Start, Pause and Resume, Stop, and the states in TaskState.
    /// </summary>
    public interface ITask : IDisposable
    {
        void Start();

        void Stop();

        void Pause();

        void Resume();

        /// <summary>
        /// URL задачи
        /// </summary>
        string TaskName { get; }

        /// <summary>
        /// не используется
        /// </summary>
        string IconName { get; }

        /// <summary>
        /// возвращает "кейсовый-ид"
        /// представляющий последовательный номер задачи в базе данных
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// возвращает enum состояние задачи
        /// </summary>
        TaskState TaskState { get; }

        /// <summary>
        /// типа информация для строковых представлений
        /// </summary>
        TaskInfo Info { get; }

        /// <summary>
        /// задача помечена как удаленная - в мышином меню будет предоставлен выбор asObsolite , который выставит это свойство true
        /// вместо того, чтоб удалить задачу из коллекции всех задач кейса
        /// необходимо в функция взаимоействия с БД для того, чтоб не сохранять задачи помеченные как watObsolite в БД
        /// 1) при обноружении невалидности задачи - если задача невалидна значит она была добавлена в кейс пакетно и не принесла данных
        /// 2) не охваченые задачей дочерние узлы получают задачу наследованием
        /// </summary>
        bool MarkAsDeleted { get; set; }

        /// <summary>
        /// сериализованная в строку задача 
        /// с последовательностью вложенных друг в друга открывающих и закрывающих тегов
        /// 1) 0, 1, 2, и 3 - это ид для ExecutorIds
        /// 2) контексная информация кодируется в base64 и сохраняется в теге требующего контекст исполнителя
        /// 3) наборы данных ( закодированные в base64 ) выделяются тегом #*BEG*#"key"#*MID*# и записаные в строку после тега #*END*#
        /// </summary>
        string TaskSerializationInfo { get; }

        /// <summary>
        /// The Id is zero or unset until SetId is called; ITaskCreator returns tasks that still
        /// need it.
        /// </summary>
        int Id { get; }

        void SetId(int Id);

        /// <summary>
        /// Rank orders tasks against each other.
        /// </summary>
        int Rank { get; set; }

        bool IsAgentTask { get; }

        bool IsSerializable { get; }

        /// <summary>
        /// Check CanBeStarted before calling Start.
        /// </summary>
        bool CanBeStarted { get; }

        /// <summary>
        /// Устанавливает состояние задачи как "В очереди", если она еще не была запущена.
        /// </summary>
        void SetQueuedState();

        /// <summary>
        /// Устанавливает состояние задачи как "Приостановлена".
        /// </summary>
        void SetSuspendedState();

        /// <summary>
        /// Устанавливает состояние задачи как "Остановлена".
        /// </summary>
        void SetStoppedState();

        /// <summary>
        /// вызывает делегат с пробросом захваченной интерлоком жесткой ссылки на обновление в интейсе задачи
        /// также это значит, что поток сессии возможно не равен потоку задачи - всегда используется текущий
        /// </summary>
        void InterlockedAcces(System.Threading.ThreadStart del);

        /// <summary>
        /// событие обновления интерфейса
        /// вызывается только в потоке задачи
        /// </summary>
        event TaskUpdateDelegate Update;

        /// <summary>
        /// события - состояние задач изменилось
        /// уведомляет сессию о необходимости перерисовки и отображения состояния
        /// </summary>
        event TaskDelegate StateChanged;

        /// <summary>
        /// Use the Safe hook pair to subscribe to state changes and unsubscribe again.
        /// </summary>
        void SafeStateChangedHook(TaskDelegate callback);
        void SafeStateChangedUnhook();

        /// <summary>
        /// Blocks until the last progress update has been delivered.
        /// </summary>
        void WaitLastProgress();

        void UpdateProvider(IDataProvider provider);
    }

    /// <summary>
    /// Состояния задачи
    /// </summary>
    public enum TaskState
    {
        /// <summary>
        /// Состояние неинициализированной задачи
        /// </summary>
        tsNotInitialized,
        /// <summary>
        /// Состояние задачи готовой к запуску
        /// </summary>
        tsReady,
        /// <summary>
        /// Состояние приостановленной задачи
        /// </summary>
        tsSuspended,
        /// <summary>
        /// Состояние задачи, которая находится в очереди запуска
        /// </summary>
        tsQueuedToRun,
        /// <summary>
        /// Состояние работающей задачи
        /// </summary>
        tsRunning,
        /// <summary>
        /// Состояние задачи, поставленной на паузу
        /// </summary>
        tsPaused,
        /// <summary>
        /// Stopped, Finished and Error are final states; the order of members keeps the numbers
        /// saved with tasks stable.
        /// </summary>
        tsStopped,
        tsFinished,
        tsError,
        /// <summary>
        /// A task on its way out of the pool, and one that has left it.
        /// </summary>
        Removing,
        Removed,
        // The names 001 uses.
        Queuing = tsQueuedToRun, Executing = tsRunning, Executed = tsRunning, Paused = tsPaused
    }

    public delegate void TaskUpdateDelegate(TaskInfo taskInfo);
    public delegate void TaskDelegate(ITask task);
    public delegate void TaskCollectionDelegate(IEnumerable<ITask> tasks);
    public delegate void TaskCollectionWithFilterDelegate(IEnumerable<ITask> tasks, ITaskFilter taskFilter);
}
