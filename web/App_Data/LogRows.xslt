<?xml version="1.0" encoding="utf-8"?>
<!-- Turns each Row's child elements into attributes, for DataBinder.Eval through an XmlDataSource -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/*">
    <xsl:copy>
      <xsl:for-each select="Row">
        <Row>
          <xsl:for-each select="*">
            <xsl:attribute name="{local-name()}"><xsl:value-of select="." /></xsl:attribute>
          </xsl:for-each>
        </Row>
      </xsl:for-each>
    </xsl:copy>
  </xsl:template>
</xsl:stylesheet>
