namespace MiroRio
{
  /// <summary>
  /// The values are fixed by the server; keep the order, or set the numbers explicitly.
  /// </summary>
  public enum ProbeType
  {
    HardProbe, // 0x00000000
    TouchProbe, // 0x00000001
    LineScanner, // 0x00000002
    ConoProbe, // 0x00000003
  }
}
