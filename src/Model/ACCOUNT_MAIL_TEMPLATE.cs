/*
 * Mail template text per language: a main BODY, four more body texts and a NOTE, all strings.
 */
namespace SYS.Model
{
    public class ACCOUNT_MAIL_TEMPLATE
    {
        public string LANGUAGE { get; set; }
        public string BODY { get; set; }
        public string BODY1 { get; set; }
        public string BODY2 { get; set; }
        public string BODY3 { get; set; }
        public string BODY4 { get; set; }
        public string NOTE { get; set; }
    }
}
