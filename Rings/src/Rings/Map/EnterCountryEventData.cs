using EvtaRio.Library;

namespace Rings.Map
{
    /// <summary>
    /// Sent with event 1 when a country page is entered.
    /// </summary>
    public class EnterCountryEventData : EventData
    {
        public EnterCountryEventData(int pPageIndex) { PageIndex = pPageIndex; }

        public int PageIndex { get; private set; }
    }
}
