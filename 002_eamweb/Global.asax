<%@ Application Language="C#" Inherits="eamweb.Global" %>
