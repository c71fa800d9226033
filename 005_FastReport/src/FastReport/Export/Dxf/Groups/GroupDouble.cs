namespace FastReport.Export.Dxf.Groups
{
  /// <summary>
  /// Represents group with double value.
  /// </summary>
  public class GroupDouble : Group<double> 
  {
    ///<inheritdoc/>
    public override int Code { get => base.Code; set => base.Code = value; }
    ///<inheritdoc/>
    public override double Value 
    {
      // Pass-through override: reads and writes go straight to the base group, with no conversion
      // or checks.
      get => base.Value;
      set => base.Value = value;
    }
  }
}
