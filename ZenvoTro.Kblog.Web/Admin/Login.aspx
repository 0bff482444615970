<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>后台登录</title>
</head>
<body>
    <form id="login" onsubmit="return login();">
        用户名：<input name="LoginName" />
        密码：<input name="LoginPwd" type="password" />
        <input type="submit" value="登录" />
    </form>
    <p id="message"></p>
    <script>
        function login() {
            var xhr = new XMLHttpRequest();
            xhr.open("POST", "../Handler/LoginSystem.ashx");
            xhr.onload = function () {
                if (JSON.parse(xhr.responseText).state) location.href = "<%= Session["ReturnUrl"] %>";
                else document.getElementById("message").textContent = "登录失败";
            };
            xhr.send(new URLSearchParams(new FormData(document.getElementById("login"))));
            return false;
        }
    </script>
</body>
</html>
