namespace FastReport.Export.Dxf.Groups
{
  /// <summary>
  /// Represents group with string value.
  /// </summary>
  public class GroupString : Group<string>
  {
    ///<inheritdoc/>
    public override int Code { get => base.Code; set => base.Code= value; }
    ///<inheritdoc/>
    public override string Value { get => base.Value; set => base.Value = value; }
  }
}
