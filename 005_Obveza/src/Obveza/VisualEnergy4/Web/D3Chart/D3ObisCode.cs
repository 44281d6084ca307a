using Obveza.Utility.Obis;

namespace Obveza.VisualEnergy4.Web.D3Chart
{
    /// <summary>
    /// The OBIS code of a chart series.
    /// </summary>
    public class D3ObisCode
    {
        public string Code { get; set; }

        public static D3ObisCode FromObisCode(ObisCode obisCode)
        {
            return new D3ObisCode { Code = obisCode.Code };
        }
    }
}
