namespace Cross.WebService.DataType
{
}
