/*
 * Chinese weekday names valued 0 through 6, starting with Monday at 0.
 */
namespace SyleNix.Model.Request
{
    public enum WeekDayEnum
    {
        星期一 = 0,
        星期二 = 1,
        星期三 = 2,
        星期四 = 3,
        星期五 = 4,
        星期六 = 5,
        星期日 = 6
    }
}
