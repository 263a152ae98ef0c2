using EvtaRio.Library;

namespace Rings.Game
{
    /// <summary>
    /// EventCenter keys of the skill card effects, clear of the other keys in use.
    /// </summary>
    public enum EventId
    {
        STOP_MOTION = 100,
        SLOW_MOTION = 101,
        ADD_RINGS = 102
    }

    public class StopMotionEventData : EventData
    {
        public StopMotionEventData(int pSeconds) { Seconds = pSeconds; }

        public int Seconds { get; private set; }
    }

    public class SlowMotionEventData : EventData
    {
        public SlowMotionEventData(float pSeconds) { Seconds = pSeconds; }

        public float Seconds { get; private set; }
    }

    public class AddRingsEventData : EventData
    {
        public AddRingsEventData(int pRings) { Rings = pRings; }

        public int Rings { get; private set; }
    }

    /// <summary>
    /// Buys the pay store item of that key.
    /// </summary>
    public delegate void BuyPayStore(string pKey);
}
