namespace SYS.Business
{
    /// <summary>
    /// Shared constants. Every stored procedure name maps to the same generic list procedure.
    /// </summary>
    public class Constants
    {
        public const string CMS_KEY = "<CMS_KEY>";
        public const string PUBLIC_KEY = "<PUBLIC_KEY>";
        public const string STORED_PROC_GETLIST = "proGetList";
        public const string STORED_PROC_USER = "proGetList";
        public const string STORED_PROC_USERGROUP = "proGetList";
        public const string STORED_PROC_GROUP = "proGetList";
        public const string STORED_PROC_LANGUAGE = "proGetList";
        public const string STORE_PROC_CATEGORY = "proGetList";
        

        /// <summary>
        /// User doest not login
        /// </summary>
        public const int GUES = 99;
        /// <summary>
        /// Administrator of web site
        /// </summary>
        public const int ADMINISTRATOR = 1;
        /// <summary>
        /// Editor of web site
        /// </summary>
        public const int EDITOR = 4;
        /// <summary>
        /// Chief of editor
        /// </summary>
        public const int CHIEF_EDITOR = 2;

        public const int roleGUES = 0;
        public const int roleADMINISTRATOR = -1;
        public const int roleEDITOR = 4;
        public const int roleCHIEF_EDITOR = 2;

        #region Giới tính
        public const int MALE = 1;
        public const int FEMALE = 0;
        #endregion

        #region Trạng thái active
        /// <summary>
        /// Active
        /// </summary>
        public const int ACTIVE = 1;
        /// <summary>
        /// Deactive
        /// </summary>
        public const int DEACTIVE = 0;
        #endregion

        #region Permision group
        

        /// <summary>
        /// Quyền xem của group
        /// </summary>
        public const int ROLE_READ = 0x0001;
        /// <summary>
        /// Quyền tạo mới của group
        /// </summary>
        public const int ROLE_CREATE = 0x0002;
        /// <summary>
        /// Quyền sửa của group
        /// </summary>
        public const int ROLE_EDIT = 0x0004;

        /// <summary>
        /// Có full permission của group
        /// </summary>
        public const int ROLE_FULL = 0x0008;

        /// <summary>
        /// Quyền đăng nhập site
        /// </summary>
        public const int ROLE_LOGIN_SITE = 0x0010;

        /// <summary>
        /// Quyền đăng nhập trang quản trị
        /// </summary>
        public const int ROLE_LOGIN_ADMIN = 0x0020;
        /// <summary>
        /// Quyền đăng nhập site và trang quản trị
        /// </summary>
        public const int ROLE_LOGIN = ROLE_LOGIN_SITE | ROLE_LOGIN_ADMIN;

        /// <summary>
        /// Quyền xóa của group
        /// </summary>
        public const int ROLE_DELETE = 0x0080;


        public const int ROLE_TRUONG_NHOM = 0x0040;
        
        #endregion
    }
}
