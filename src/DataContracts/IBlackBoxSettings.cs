using MessagePack;
using Messages.AI2;
using Messages.DataContracts.Enums;
using System.Collections.Generic;

namespace Messages.DataContracts
{
    /// <summary>
    /// Serialized through the ScanSettings union, which carries all settings sections.
    /// </summary>
    [Union(0, typeof(ScanSettings))]
    public interface IBlackBoxSettings : ICommonSettings
    {
        /// <summary>
        /// Уровень сканирования.
        /// </summary>
        BlackBoxScanLevel Level { get; set; }

        /// <summary>
        /// Область сканирования.
        /// </summary>
        ScanScope ScanScope { get; set; }

        /// <summary>
        /// Сайт для автопроверки
        /// </summary>
        string AutocheckSite { get; set; }

        /// <summary>
        /// Заголовки для автопроверки
        /// </summary>
        List<string[]> AutocheckCustomHeaders { get; set; }

        /// <summary>
        /// Заголовки сканирования
        /// </summary>
        List<string[]> CustomHeaders { get; set; }

        /// <summary>
        /// Настройки аутентификации сканируемого домена.
        /// </summary>
        BlackBoxAuthentication Authentication { get; set; }

        /// <summary>
        /// Настройки аутентификации автопроверки.
        /// </summary>
        BlackBoxAuthentication AutocheckAuthentication { get; set; }

        /// <summary>
        /// Настройки прокси сканирования
        /// </summary>
        BlackBoxProxySettings ProxySettings { get; set; }

        /// <summary>
        /// Настройки прокси автопроверки
        /// </summary>
        BlackBoxProxySettings AutocheckProxySettings { get; set; }

        /// <summary>
         /// Путь для сохранения конфигурационного файла.
        /// </summary>
        string ConfigurationPath { get; set; }

        /// <summary>
        /// IP-адрес являющийся источником запросов.
        /// </summary>
        string BindAddress { get; set; }
    }
}
