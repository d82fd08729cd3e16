namespace Messages
{
/// <summary>
/// Вспомогательный класс для хранения мастер-ключей root-токена
/// </summary>
    public class VaultCredentials
    {
        /// <summary>
        /// Holds the master keys and root token as plain strings.
        /// </summary>
        public string[] MasterKeys { get; set; }
        public string RootToken { get; set; }
    }
}
