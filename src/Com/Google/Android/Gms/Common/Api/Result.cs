// AUTO-GENERATED FILE - DO NOT MODIFY

namespace Com.Google.Android.Gms.Common.Api {
/// <summary>
/// Base for result types; ResultCallback accepts only types implementing it.
/// </summary>
public interface Result {

  Status getStatus();

}
}
