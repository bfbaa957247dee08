/*
 * Declares job data members: a message id, regex group data and WMS input.
 */
namespace RalnenorProzess
{
    interface JobDataInterface
    {
        int SendDataToTruckMsgId { get; set; }
        RegexGroupData RegexGroupData { get; set; }
        string WmsInput { get; set; }
    }
}
