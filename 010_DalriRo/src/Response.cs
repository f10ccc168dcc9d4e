/*
 * XML reply shape; error replies set State and Result and leave Warnings null.
 */
namespace DalriRo;

public class Response
{
    public required string State { get; set; }
    public required string Result { get; set; }

    public string[] Warnings { get; set; }
}
