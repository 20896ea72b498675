/*
 * Contract for a closable window that takes loose parameters and reports when it closes.
 */
using System;

public interface IWindow
{
  event Action OnClose;

  void PassParameters(params object[] parameters);

  void Close();

  bool ShouldCloseByBackground { get; }
}
