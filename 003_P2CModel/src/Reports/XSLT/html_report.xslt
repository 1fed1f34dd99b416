<?xml version="1.0" encoding="utf-8"?>
<!-- The HTML reports (investigator, e-mail, tree view, summary, search result and the NEMX
     storage report): the report's XML shown as plain HTML. Each element with fields is a heading
     and a table of its fields, followed by its parts; a T/V item is one line. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:param name="headerBgColor"/>
  <xsl:param name="bookmarkBgColor"/>

  <xsl:template match="/">
    <html>
      <head>
        <title><xsl:value-of select="*/ProductName"/>&#160;<xsl:value-of select="*/CaseInfo/CaseName | */InvestigatorInfo/CaseName"/></title>
      </head>
      <body>
        <xsl:apply-templates select="*"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*">
    <h3 style="background:{$headerBgColor}"><xsl:value-of select="local-name()"/></h3>
    <xsl:if test="*[not(*)]">
      <table border="1">
        <xsl:for-each select="*[not(*)]">
          <tr><th align="left"><xsl:value-of select="local-name()"/></th><td><xsl:apply-templates select="." mode="value"/></td></tr>
        </xsl:for-each>
      </table>
    </xsl:if>
    <xsl:apply-templates select="*[*]"/>
  </xsl:template>

  <xsl:template match="*[T]">
    <p><b><xsl:value-of select="T"/></b>&#160;<xsl:apply-templates select="V" mode="value"/></p>
  </xsl:template>

  <xsl:template match="*" mode="value"><xsl:value-of select="."/></xsl:template>
  <xsl:template match="Link[. != ''] | CaseLogPath[. != ''] | Path[. != '']" mode="value"><a href="{.}"><xsl:value-of select="."/></a></xsl:template>
  <xsl:template match="Icon[. != ''] | Image[. != '']" mode="value"><img src="{.}" alt="{.}"/></xsl:template>
</xsl:stylesheet>
