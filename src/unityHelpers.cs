namespace DotnetCore
{
    /// <summary>
    /// Device helpers. There is no system clipboard here, so the copied text is kept in Clipboard.
    /// </summary>
    public static class unityHelpers
    {
        public static string Clipboard { get; private set; } = string.Empty;

        public static void CopyToClipboard(string text)
        {
            Clipboard = text ?? string.Empty;
        }
    }
}
