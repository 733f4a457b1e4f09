namespace FileProcessService.AppCode
{
}
