namespace Messages.AI3.Enums
{
    /// <summary>
    /// Тип сообщения из ядра
    /// </summary>
    public enum MessageType : byte
    {
        /// <summary>
        /// Неизвестно
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Сообщения проксировния
        /// </summary>
        Ping = 0x01,

        /// <summary>
        /// Приостановить
        /// </summary>
        Pause = 0x02,

        /// <summary>
        /// Приостановлено
        /// </summary>                 
        Paused = 0x03,

        /// <summary>
        /// Возобновить
        /// </summary>
        Resume = 0x04,

        /// <summary>
        /// Возобновлено
        /// </summary>           
        Resumed = 0x05,

        /// <summary>
        /// Остановить
        /// </summary>                 
        Stop = 0x06,

        /// <summary>
        /// Сканирование остановлено
        /// </summary>                 
        ScanStopped = 0x07,

        /// <summary>
        /// Информативное сообщение
        /// </summary>
        Info = 0x08,

        /// <summary>
        /// Предупреждение
        /// </summary>
        Warning = 0x09,

        /// <summary>
        /// Ошибка
        /// </summary>
        Error = 0x0A,

    // Общие сообщения системы
        /// <summary>
        /// Прогресс
        /// </summary>
        Progress = 0x0B,

        // Сообщения black-box
        /// <summary>
        /// Прогресс сканирования в режиме BlackBox
        /// </summary>
        BlackBoxProgress = 0x0C,

    // Общие сообщения системы
        /// <summary>
        /// Фаза инициализации запущена                 
        /// </summary>                 
        Initialize = 0x0D,
        
        /// <summary>
        /// Фаза инициализации закончена                
        /// </summary>                 
        InitializeDone = 0x0E,
        
        /// <summary>
        /// Фаза подготовки запущена                    
        /// </summary>                 
        Precheck = 0x0F,
        
        /// <summary>
        /// Фаза подготовки закончена                   
        /// </summary>                 
        PrecheckDone = 0x10,

        /// <summary>
        /// Фаза сканирования запущена                  
        /// </summary>                 
        Scan = 0x11,
        
        /// <summary>
        /// Фаза сканирования закончена                 
        /// </summary>                 
        ScanDone = 0x12,
        
        /// <summary>
        /// Фаза завершения запущена                    
        /// </summary>                 
        Finalize = 0x13,
        
        /// <summary>
        /// Фаза завершения закончена                      
        /// </summary>                 
        FinalizeDone = 0x14,

        // Событие для передачи узлов в VFS ядра
        /// <summary>
        /// Добавление содержимого в VFS
        /// </summary>
        AddVfsContent = 0x15,

        // Событие для расширения узла файловой системы
        /// <summary>
        /// Событие для расширения узла VFS
        /// </summary>
        ExpandNode = 0x16,

        // Событие статуса VFS
        /// <summary>
        /// Событие, обновление статуса узла VFS
        /// </summary>
        NodeScanStatus = 0x17,

        // Событие обнаружения уязвимости
        /// <summary>
        /// Обнаружена уязвимость
        /// </summary>
        IssueDetected = 0x18,

        // Передача графа во VFS ядра
        /// <summary>
        /// Обнаружен граф
        /// </summary>         
        GraphDetected = 0x19,

        // База игнорирования
        /// <summary>
        /// Игнорированные узлы
        /// </summary>
        IgnoredNodes = 26,

        // Сопутствующие файлы
        /// <summary>
        /// Обнаружены зависимые файлы
        /// </summary>
        RelatedFilesDetected = 27,
        /// <summary>
        /// From here on, values are implicit: YaraRulesMetada=28, CollisionDuplicateFiles=29,
        /// AddNodes=30, SastRulesMetada=31. Inserting a member above shifts all of them.
        /// </summary>
        YaraRulesMetada,

        CollisionDuplicateFiles,
        
        // Сообщение для добавления сбилженных файлов во время precheck
        AddNodes,
        SastRulesMetada,
    }

    /// <summary>
    /// Тип сообщения
    /// </summary>
    public enum CoreNodeAddType : byte
    {
        /// <summary>
        /// Декомпилированы при помощи ядра
        /// </summary>
        DecompiledData = 1,
        
        /// <summary>
        /// Распакованы при помощи ядра
        /// </summary>
        UnpackedData = 2
    }
}
