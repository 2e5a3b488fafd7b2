/*
 * Gauge that redraws each time its Value is set, nudging the underlying value up and back down
 * before calling Refresh.
 */
#region

using Welteria.Tools;

#endregion

namespace Ortho
{
    public class JaugeOrtho : Jauge
    {
        public new int Value
        {
            get { return base.Value; }
            set
            {
                base.Value = value;
                if (value > 0)
                {
                    var maximum = Maximum;
                    // At the maximum, Maximum is raised by one so the +1 cannot exceed it, and the
                    // old Maximum is restored afterwards.
                    if (value == Maximum)
                    {
                        Maximum++;
                    }
                    base.Value = base.Value + 1;
                    base.Value = base.Value - 1;
                    if (Maximum != maximum)
                    {
                        Maximum = maximum;
                    }
                }
                Refresh();
            }
        }
    }
}
