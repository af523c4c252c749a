/*
 * Wraps Json.NET so pages can return query tables as JSON text.
 */
using System.Data;
using Newtonsoft.Json;

public class JsonHelper
{
    //表转 JSON 数组，每行一个对象，键为列名
    public static string DataTableToJson(DataTable dt)
    {
        return JsonConvert.SerializeObject(dt);
    }
}
