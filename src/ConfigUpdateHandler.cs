/*
 * Callback type for code that receives a YandexAppMetricaConfig to update.
 */
using Il2CppDummyDll;

[Token(Token = "0x2000004")]
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
