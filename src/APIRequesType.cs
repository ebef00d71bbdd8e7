/// <summary>
/// Names four HTTP request methods, valued 0 to 3 in declaration order.
/// </summary>
public enum APIRequesType
{
    GET,
    POST,
    PUT,
    DELETE
}
