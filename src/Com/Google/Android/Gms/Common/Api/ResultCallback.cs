// AUTO-GENERATED FILE - DO NOT MODIFY

namespace Com.Google.Android.Gms.Common.Api {
/// <summary>
/// The constraint lets onResult read any result through getStatus.
/// </summary>
public interface ResultCallback<R> where R : Result {

  void onResult(R @arg_Result_1);
}
}
