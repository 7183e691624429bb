// Type: com.google.android.gms.common.api.ResultCallback`1

namespace Com.Google.Android.Gms.Common.Api
{
  /// <summary>
  /// Callback that receives a result of type R, where R must implement Result.
  /// </summary>
  public interface ResultCallback<R> where R : Result
  {
    void onResult(R arg_Result_1);
  }
}
