// Type: com.google.android.gms.common.api.Result

namespace Com.Google.Android.Gms.Common.Api
{
  /// <summary>
  /// Any result carries a Status, which callers read through getStatus.
  /// </summary>
  public interface Result
  {
    Status getStatus();
  }
}
