<?xml version="1.0" encoding="utf-8"?>
<!--
	Turns the amended report document into HTML: one table per table of the inline schema, a
	header row of the column names, then one row per data element of that table. It reads the
	settings that ReportViewer writes onto the root element and the length of every column.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:xs="http://www.w3.org/2001/XMLSchema" exclude-result-prefixes="xs">
	<xsl:output method="html" indent="yes" />

	<xsl:variable name="root" select="/*" />

	<xsl:template match="/">
		<html>
			<body>
				<xsl:for-each select="/*/xs:schema/xs:element/xs:complexType/xs:choice/xs:element">
					<xsl:variable name="table" select="@name" />
					<xsl:variable name="columns" select="xs:complexType/xs:sequence/xs:element" />
					<xsl:variable name="total" select="sum($columns/@length)" />
					<table border="1" cellspacing="0" cellpadding="2">
						<xsl:attribute name="style">
							<xsl:text>table-layout:fixed; border-collapse:collapse; font-size:</xsl:text>
							<xsl:value-of select="$root/@FontSize" />
							<xsl:text>pt; width:</xsl:text>
							<xsl:choose>
								<xsl:when test="$root/@bStretch = 1">100%</xsl:when>
								<xsl:otherwise><xsl:value-of select="$total" />px</xsl:otherwise>
							</xsl:choose>
						</xsl:attribute>
						<tr style="background-color:{$root/@HeaderBGColor}; color:{$root/@HeaderFontColor}">
							<xsl:for-each select="$columns">
								<th>
									<xsl:call-template name="width">
										<xsl:with-param name="total" select="$total" />
									</xsl:call-template>
									<xsl:value-of select="@name" />
								</th>
							</xsl:for-each>
						</tr>
						<xsl:for-each select="/*/*[name() = $table]">
							<xsl:variable name="row" select="." />
							<tr style="background-color:{$root/@RowBGColor}; color:{$root/@RowFontColor}">
								<xsl:for-each select="$columns">
									<xsl:variable name="column" select="@name" />
									<td>
										<xsl:call-template name="width">
											<xsl:with-param name="total" select="$total" />
										</xsl:call-template>
										<div style="height:{$root/@rowHeight}px; overflow-x:{$root/@xOverflow}; overflow-y:{$root/@yOverflow}">
											<xsl:value-of select="$row/*[name() = $column]" />
										</div>
									</td>
								</xsl:for-each>
							</tr>
						</xsl:for-each>
					</table>
				</xsl:for-each>
			</body>
		</html>
	</xsl:template>

	<!-- the column's length in pixels, or its share of the page width when stretched -->
	<xsl:template name="width">
		<xsl:param name="total" />
		<xsl:attribute name="width">
			<xsl:choose>
				<xsl:when test="$root/@bStretch = 1"><xsl:value-of select="round(@length * 100 div $total)" />%</xsl:when>
				<xsl:otherwise><xsl:value-of select="@length" /></xsl:otherwise>
			</xsl:choose>
		</xsl:attribute>
	</xsl:template>
</xsl:stylesheet>
