/*
 * News show points Init, Resume and MailBox; Init is the default value 0.
 */
namespace Commons.Models.News.Definitions {
	public enum ShowPoint {
		Init,
		Resume,
		MailBox
	}
}
