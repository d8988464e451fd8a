/*
 * One chart series: a title and its values, which the pie builder sums to size one slice.
 */
namespace Sytazo.Paint.Chart;

public class ChartData
{
    private string _title;
    public string Title
    {
        get => _title;
        set => _title = value;
    }

    private List<double> _values = new List<double>();
    public List<double> Values
    {
        get => _values;
        set => _values = value;
    }
}
