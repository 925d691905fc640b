-- 站点数据库 (SQLite): run.sh 在 App_Data/lbnews.db 不存在时用本文件建立
-- 列的顺序即页面按位置读取的顺序; 标志位为整数
create table Lb_Setup(S_Id INTEGER PRIMARY KEY AUTOINCREMENT, S_Title varchar(50) default '', S_Url varchar(100) default '', S_Logo varchar(100) default '', S_Banner varchar(100) default '', S_Copyright text default '', S_Board text default '', S_ScriptName varchar(50) default '', S_ScriptCode text default '');
create table Lb_Class(C_Id INTEGER PRIMARY KEY AUTOINCREMENT, C_Name varchar(50) default '');
create table Lb_Links(L_Id INTEGER PRIMARY KEY AUTOINCREMENT, L_Logo varchar(100) default '', L_Name varchar(50) default '', L_Url varchar(100) default '');
create table Lb_News(n_id INTEGER PRIMARY KEY AUTOINCREMENT, n_cid INT default 0, n_hit INT default 0, n_commend INT default 0, n_index INT default 0, n_title varchar(100) default '', n_date datetime default (datetime('now','localtime')), n_check INT default 0, n_path varchar(100) default '', n_ispic INT default 0, n_spic varchar(100) default '', n_bpic varchar(100) default '', n_content text default '', n_author varchar(50) default '', n_publisher varchar(50) default '');
create table Lb_Skins(S_Id INTEGER PRIMARY KEY AUTOINCREMENT, S_Name varchar(50) default '', S_Pic varchar(100) default '', S_Css varchar(100) default '', S_Isdef INT default 0);
create table Lb_Admin(A_Id INTEGER PRIMARY KEY AUTOINCREMENT, A_Name varchar(50) default '', A_Password varchar(50) default '', A_Grade INT default 1);
create table Lb_Vote(v_id INTEGER PRIMARY KEY AUTOINCREMENT, v_title varchar(100) default '', v_index INT default 0, v_stime datetime default (datetime('now','localtime')));
create table Lb_VoteOption(o_id INTEGER PRIMARY KEY AUTOINCREMENT, o_option varchar(100) default '', o_vid INT default 0, o_count INT default 0);
create table lb_guestbook(id INTEGER PRIMARY KEY AUTOINCREMENT, title varchar(100) default '', name varchar(50) default '', email varchar(100) default '', addtime datetime default (datetime('now','localtime')), content text default '');
create table lb_reply(r_id INTEGER PRIMARY KEY AUTOINCREMENT, body INT default 0, huifu text default '', lastip varchar(50) default '', name varchar(50), replytime datetime default (datetime('now','localtime')));
insert into Lb_Setup(S_Title,S_Logo,S_Banner,S_Copyright,S_Board) values('新闻网','pic/logo.gif','pic/banner.gif','版权所有','欢迎光临本站');
insert into Lb_Skins(S_Name,S_Css,S_Isdef) values('默认风格','skin/default.css',1);
