<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>后台管理</title>
</head>
<body>
    <ul id="menu"></ul>
    <script>
        var xhr = new XMLHttpRequest();
        xhr.open("POST", "Services/GetMenu/getMenuJson.ashx");
        xhr.onload = function () {
            JSON.parse(xhr.responseText).rows.forEach(function (row) {
                var a = document.createElement("a");
                a.href = row.Url;
                a.textContent = row.Text;
                document.getElementById("menu").appendChild(document.createElement("li")).appendChild(a);
            });
        };
        xhr.send(new URLSearchParams({ tokey: "menu" }));
    </script>
</body>
</html>
