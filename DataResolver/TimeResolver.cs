/*
 * Maps slice names such as History[-3] or Plan_C[10] to getters that fetch that time slice from
 * DataCube when called. The static constructor fills the table once. GetSlice runs the matching
 * getter, and GetAllSliceNames lists every name.
 */
using MelleTra.Models;

namespace MelleTra.DataResolver;

public static class TimeResolver
{
    private static readonly Dictionary<string, Func<BaseTimeSlice>> timeSlices;

    /// <summary>
    /// A name not in the table falls back to History[0] instead of null. A null result can still
    /// come from a Plan_B to Plan_F getter whose plan is itself null.
    /// </summary>
    public static BaseTimeSlice? GetSlice(string name) =>
    timeSlices.TryGetValue(name, out var getter) ? getter() : DataCube.History[0];

    public static IEnumerable<string> GetAllSliceNames() => timeSlices.Keys;

    static TimeResolver()
    {
        // This adds 144 History names (-71 to 72, as the History manager holds them) and 120 names
        // per plan. Getters run on each
        // call, so they read the current DataCube.
        timeSlices = new Dictionary<string, Func<BaseTimeSlice>>();
        for (int i = -71; i <= -1; i++)
        {
            // Copying i into a local gives each lambda its own index. The for variable is shared
            // by all iterations, so without the copy every getter would read the final value of i.
            var index = i;
            timeSlices[$"History[{i}]"] = () => DataCube.History[index];
        }
        for (int i = 0; i <= 72; i++)
        {
            var index = i;
            timeSlices[$"History[{i}]"] = () => DataCube.History[index];
        }
        for (int i = 0; i <= 119; i++)
        {
            var index = i;
            timeSlices[$"Plan_A[{i}]"] = () => DataCube.Future.Plan_A[index];
        }
        for (int i = 0; i <= 119; i++)
        {
            var index = i;
            timeSlices[$"Plan_B[{i}]"] = () => DataCube.Future.Plan_B?[index];
        }
        for (int i = 0; i <= 119; i++)
        {
            var index = i;
            timeSlices[$"Plan_C[{i}]"] = () => DataCube.Future.Plan_C?[index];
        }
        for (int i = 0; i <= 119; i++)
        {
            var index = i;
            timeSlices[$"Plan_D[{i}]"] = () => DataCube.Future.Plan_D?[index];
        }
        for (int i = 0; i <= 119; i++)
        {
            var index = i;
            timeSlices[$"Plan_E[{i}]"] = () => DataCube.Future.Plan_E?[index];
        }
        for (int i = 0; i <= 119; i++)
        {
            var index = i;
            timeSlices[$"Plan_F[{i}]"] = () => DataCube.Future.Plan_F?[index];
        }
    }
}
