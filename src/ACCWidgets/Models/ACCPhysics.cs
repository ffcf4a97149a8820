namespace ACCWidgets.Models
{
    /// <summary>
    /// The telemetry values a gauge can show; App.SetTexts names each one's label.
    /// </summary>
    public enum ACCPhysics
    {
        gForce,
        wheelSlip,
        gas,
        brake,
        tyreCoreTemp,
        suspension,
        damage,
        speed,
        rpm,
        padLife,
        discLife,
        heading,
        pitch,
        roll,
        turboBoost,
        BrakePadCompoundFront,
        BrakePadCompoundRear,
        velocity,
        localvelocity,
        localangularvelocity
    }

    /// <summary>
    /// The three rings of the main gauge, from the outside in.
    /// </summary>
    public enum ACCGauge
    {
        Gauge1,
        Gauge2,
        Gauge3
    }

    /// <summary>
    /// The four damage zones drawn around the car.
    /// </summary>
    public enum ACCDamage
    {
        Front,
        Rear,
        Left,
        Right
    }
}
