/*
 * Work kinds. Scan and Autocheck carry Description attributes for display text, while Unknown = 0
 * carries none.
 */
using System.ComponentModel;

namespace Messages.DataContracts.Enums
{
    public enum WorkType
    {
        Unknown = 0,

        [Description("Сканирование")]
        Scan = 1,

        [Description("Автопроверка")]
        Autocheck = 2
    }
}
