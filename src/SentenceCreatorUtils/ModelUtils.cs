/*
 * Logging hooks with empty bodies, so every DebugLog, DebugLogWarning and DebugLogError call does
 * nothing.
 */
namespace SentenceCreatorUtils
{
    /// <summary>
    /// 実行環境によって書き分ける必要のあるものたち.
    /// </summary>
    public static class ModelUtils {
        public static void DebugLog(string s) { }
        public static void DebugLogError(string s) { }
        public static void DebugLogWarning(string s) { }
    }
}
