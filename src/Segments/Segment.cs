/*
 * Models line pieces by their two ends: a generic segment whose start and end stay settable after
 * construction, and a pair of 3D points fixed once built.
 */
using System.Diagnostics.CodeAnalysis;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace Segments
{
  #region Segment<T>
  internal class Segment<T1> : LineRange<T1>
  {
    private T1 _start;
    private T1 _end;

    /// <summary>
    /// Leaves Start and End at default(T1), for example null when T1 is a reference type.
    /// </summary>
    public Segment() { }

    public Segment(T1 start, T1 end)
    {
      Start = start;
      End = end;
    }

    public T1 Start
    {
      get { return _start; }
      set { _start = value; }
    }

    public T1 End
    {
      get { return _end; }
      set { _end = value; }
    }

    /// <summary>
    /// Builds a new Segment from the two given ends and returns it as LineRange&lt;T1&gt;; being
    /// virtual, subclasses may override it to produce another LineRange&lt;T1&gt;.
    /// </summary>
    public virtual LineRange<T1> Create(T1 a, T1 b)
    {
      return new Segment<T1>(a, b);
    }
  }
  #endregion

  #region PointSegment
  internal sealed class PointSegment
  {
    public Point3D StartPoint { get; private set; }
    public Point3D EndPoint { get; private set; }

    /// <summary>
    /// The setters are private, so these ends cannot change after this constructor.
    /// </summary>
    public PointSegment(Point3D startPoint, Point3D endPoint)
    {
      StartPoint = startPoint;
      EndPoint = endPoint;
    }
  }
  #endregion
}
